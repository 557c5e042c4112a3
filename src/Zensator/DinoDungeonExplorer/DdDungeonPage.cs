using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    public class DdDungeonPage : MonoBehaviour
    {
        /// <summary>
        /// The page objects under this page, hidden ones included.
        /// </summary>
        public DdDungeonPageObject[] _pageObjects => GetComponentsInChildren<DdDungeonPageObject>(true);
    }
}
