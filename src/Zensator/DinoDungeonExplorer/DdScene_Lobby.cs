using Dream;
using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// The lobby: one clear mark and one button per stage, the stage select and the quiz images.
    /// </summary>
    public class DdScene_Lobby : MonoBehaviour
    {
        public static DdScene_Lobby instance;

        public GameObject[] Image_Clear;
        public GameObject[] Button_Stage;
        public Sprite[] Quiz_Image;
        public GameObject PopupStageSelect;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// A scene with a LogInPanel signs in first; the panel logs in when it closes.
        /// </summary>
        private void Start()
        {
            if (FindObjectOfType<LogInPanel>() == null)
            {
                NetworkManager.Login();
            }
        }

        /// <summary>
        /// Shows the stage select, where the player picks a stage.
        /// </summary>
        public void OnClick_GameStart()
        {
            PopupStageSelect.SetActive(true);
        }
    }
}
