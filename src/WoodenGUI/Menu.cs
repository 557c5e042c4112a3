using UnityEngine;

namespace WoodenGUI
{
    /// <summary>
    /// Base of the menus that UIManager opens. Type is the menu's own value, set in the scene.
    /// </summary>
    public class Menu : MonoBehaviour
    {
        public enum Menus
        {
            Main,
            Level,
            Complete,
            Confirmation,
            Loading,
        }

        public Menus Type;
    }
}
