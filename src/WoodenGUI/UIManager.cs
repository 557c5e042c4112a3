using System;
using System.Collections.Generic;
using UnityEngine;

namespace WoodenGUI
{
    /// <summary>
    /// Shows one of the scene's menus at a time and remembers the way back.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        public Menu[] SceneMenus;

        private readonly Stack<Menu> _history = new Stack<Menu>();
        private Menu _current;

        private void Awake()
        {
            Instance = this;
        }

        public void Open(Menu.Menus menu)
        {
            if (_current != null)
            {
                _current.gameObject.SetActive(false);
                _history.Push(_current);
            }
            _current = Array.Find(SceneMenus, m => m.Type == menu);
            _current.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the current menu and shows the one before it. With none before it, nothing changes.
        /// </summary>
        public void GoBack()
        {
            if (_history.Count == 0)
            {
                return;
            }
            _current.gameObject.SetActive(false);
            _current = _history.Pop();
            _current.gameObject.SetActive(true);
        }
    }
}
