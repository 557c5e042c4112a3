using System;
using Zensator.Network;
using UnityEngine;
using UnityEngine.UI;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// The main game: the puzzle state, the stage's pages and the popups and windows that the page
    /// objects open.
    /// </summary>
    public class DdScene_MainGame : MonoBehaviour
    {
        public static DdScene_MainGame instance;

        /// <summary>
        /// Set in the scene to the state its stage starts in.
        /// </summary>
        public eCombinationState _state;

        [Serializable]
        public class NSetting
        {
            public GameObject TI;
            public Text TI_text;
            public DdInventory Inventory;
            public DdWindow_Quiz[] Window_Quiz;
            public GameObject QuizRoot;
            /// <summary>
            /// Its first child is the stage, e.g. "DungeonStage1(Clone)", with its "PageN" children.
            /// </summary>
            public GameObject StageRoot;

            public GameObject MessageBox;
            public Text MessageBox_text;

            public GameObject RewardPopup;
            public Image RewardPopup_icon;
            public Text RewardPopup_name;
            public Text RewardPopup_explanation;

            /// <summary>
            /// The minigames' windows, indexed by eMinigameType.
            /// </summary>
            public GameObject[] Minigames;
        }
        public NSetting Setting = new NSetting();

        private Action _onMessageBoxClose;
        private eMinigameType _minigame;
        private Action<bool> _onMinigameResult;

        private Transform Stage => Setting.StageRoot.transform.GetChild(0);

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Shows the stage's "Page{id}" and hides its other pages.
        /// </summary>
        public void OpenDungeonPage(int id)
        {
            foreach (Transform page in Stage)
            {
                page.gameObject.SetActive(page.name == "Page" + id);
            }
        }

        public void OpenRewardItemPopup(string itemID, string explanation)
        {
            Setting.RewardPopup_icon.sprite = Setting.Inventory.FindIcon(itemID);
            Setting.RewardPopup_name.text = ExcelDataInfoManager.Instance.FindItemName(itemID);
            Setting.RewardPopup_explanation.text = explanation;
            Setting.RewardPopup.SetActive(true);
        }

        /// <summary>
        /// Shows the stage's page object whose ObjectID is objectID.
        /// </summary>
        public void OpenRewardObject(string objectID)
        {
            foreach (DdDungeonPageObject pageObject in Stage.GetComponentsInChildren<DdDungeonPageObject>(true))
            {
                if (pageObject.Setting.ObjectID == objectID)
                {
                    pageObject.gameObject.SetActive(true);
                }
            }
        }

        public void ShowMessageBox(eMessageBoxType type, string text, Action onClose)
        {
            Setting.MessageBox_text.text = text;
            _onMessageBoxClose = onClose;
            Setting.MessageBox.SetActive(true);
        }

        public void OnClick_MessageBoxOK()
        {
            Setting.MessageBox.SetActive(false);
            _onMessageBoxClose?.Invoke();
        }

        /// <summary>
        /// Opens the quiz window that DdRoot holds; its OnClick_Answer reports the result.
        /// </summary>
        public void StartQuiz(string quizID, Action<bool> onResult)
        {
            Setting.QuizRoot.SetActive(true);
            GameObject window = DdRoot.Instance.ResourceSetting.QuizPrefabs;
            window.SetActive(true);
            window.GetComponent<DdWindow_Quiz>().StartQuiz(new DdNetData_Quiz { QuizID = quizID }, onResult);
        }

        public void CloseCurrentQuiz()
        {
            DdRoot.Instance.ResourceSetting.QuizPrefabs.SetActive(false);
            Setting.QuizRoot.SetActive(false);
        }

        /// <summary>
        /// Shows the minigame's window; the window calls EndMinigame when the minigame ends.
        /// </summary>
        public void StartMinigame(eMinigameType type, Action<bool> onResult)
        {
            _minigame = type;
            _onMinigameResult = onResult;
            Setting.Minigames[(int)type].SetActive(true);
        }

        public void EndMinigame(bool win)
        {
            Setting.Minigames[(int)_minigame].SetActive(false);
            _onMinigameResult?.Invoke(win);
        }
    }
}
