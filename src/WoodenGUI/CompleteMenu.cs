/*
 * Returns to the previous menu when its back button is clicked, through the shared UIManager.
 */
using UnityEngine.UI;

namespace WoodenGUI
{
    public class CompleteMenu : Menu
    {
        public Button BackButton;
        
        private void Start()
        {
            BackButton.onClick.AddListener(OnBackButton);
        }

        private void OnBackButton()
        {
            UIManager.Instance.GoBack();
        }
    }
}
