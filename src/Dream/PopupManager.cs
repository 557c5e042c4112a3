using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dream
{
    /// <summary>
    /// The message popup. Popup, Message and OkButton are set in the scene.
    /// </summary>
    public class PopupManager : SingletonDonDestoryMono<PopupManager>
    {
        public GameObject Popup;
        public Text Message;
        public Button OkButton;

        private Action _onOk;

        protected override void Awake()
        {
            base.Awake();
            OkButton.onClick.AddListener(OnClick_OK);
        }

        /// <summary>
        /// Shows the message; OK hides the popup and calls onOk. Every caller passes false for
        /// option, and nothing says what it does.
        /// </summary>
        public void PopupOpen(bool option, string message, Action onOk)
        {
            Message.text = message;
            _onOk = onOk;
            Popup.SetActive(true);
        }

        private void OnClick_OK()
        {
            Popup.SetActive(false);
            _onOk?.Invoke();
        }
    }
}
