/*
 * Wires the cancel, no and yes buttons in Start, and every one of them closes this menu by going
 * back through the shared UIManager singleton, with cancel sharing the no handler.
 */
using UnityEngine.UI;

namespace WoodenGUI
{
    public class ConfirmationMenu : Menu
    {
        public Button CancelButton;
        public Button NoButton;
        public Button YesButton;
        
        private void Start()
        {
            CancelButton.onClick.AddListener(OnNoButton);
            NoButton.onClick.AddListener(OnNoButton);
            YesButton.onClick.AddListener(OnYesButton);
        }

        private void OnNoButton()
        {
            UIManager.Instance.GoBack();
        }

        private void OnYesButton()
        {
            UIManager.Instance.GoBack();
        }

        private void Update()
        {
            
        }
    }
}
