using System;
using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// The player's items. Icons are the item icons set in the scene, each named by its item id.
    /// </summary>
    public class DdInventory : MonoBehaviour
    {
        public DdInventorySlot[] _slots;
        public Sprite[] Icons;

        /// <summary>
        /// Puts the item in the first empty slot.
        /// </summary>
        public void AddItem(string itemID)
        {
            DdInventorySlot slot = Array.Find(_slots, s => string.IsNullOrEmpty(s.ItemID));
            slot.ItemID = itemID;
            slot.ItemName.text = itemID;
            slot.ItemString = ExcelDataInfoManager.Instance.FindItemName(itemID);
            slot.ItemIcon.sprite = FindIcon(itemID);
        }

        /// <summary>
        /// Empties the slot that holds the item.
        /// </summary>
        public void RemoveItem(string itemID)
        {
            DdInventorySlot slot = Array.Find(_slots, s => s.ItemID == itemID);
            if (slot != null)
            {
                slot.ItemID = null;
                slot.ItemName.text = "";
                slot.ItemString = "";
                slot.ItemIcon.sprite = null;
            }
        }

        public Sprite FindIcon(string itemID)
        {
            return Array.Find(Icons, icon => icon.name == itemID);
        }
    }
}
