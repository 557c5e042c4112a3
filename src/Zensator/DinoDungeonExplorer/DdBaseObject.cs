using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// Base of the objects and windows of the main game.
    /// </summary>
    public class DdBaseObject : MonoBehaviour
    {
        public DdScene_MainGame MainGame => DdScene_MainGame.instance;

        public DdInventory Inventory => MainGame.Setting.Inventory;
    }
}
