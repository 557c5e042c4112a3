using UnityEngine;
using UnityEngine.UI;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// The score display. count is the score, raised by DdDungeonPageObject.UnlockItem.
    /// </summary>
    public class DdWindow_UI : MonoBehaviour
    {
        public static int count;
        public static DdWindow_UI instance;

        public Text Score;

        private void Awake()
        {
            instance = this;
        }
    }
}
