using UnityEngine;
using UnityEngine.UI;

namespace Dream
{
    /// <summary>
    /// The sign-in panel of the Android build. A sign-in that succeeds hides it, and the game then
    /// logs in with the new uuid.
    /// </summary>
    public class LogInPanel : MonoBehaviour
    {
        public InputField idInput;
        public InputField passwordInput;
        public Text ErrorText;

        public void ErrorPopup(string message)
        {
            ErrorText.text = message;
        }

        public void OnClick_Login()
        {
            NetworkManager.AndroidLogin(false);
        }

        public void OnClick_Guest()
        {
            NetworkManager.AndroidLogin(true);
        }

        private void OnDisable()
        {
            NetworkManager.Login();
        }
    }
}
