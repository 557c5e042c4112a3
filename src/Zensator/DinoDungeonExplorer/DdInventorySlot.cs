using UnityEngine;
using UnityEngine.UI;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// One inventory slot. ItemName shows the item's id, ItemString holds its name. Clicking a
    /// slot makes it Selected: the item the player holds.
    /// </summary>
    public class DdInventorySlot : MonoBehaviour
    {
        public static DdInventorySlot Selected { get; set; }

        public string ItemID;
        public Text ItemName;
        public Image ItemIcon;
        public string ItemString = "";

        public void OnClick_Slot()
        {
            Selected = this;
        }
    }
}
