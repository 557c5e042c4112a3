/*
 * Holds the name text and image references for one leaderboard row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace WoodenGUI
{
    public class LeaderboardCellView : MonoBehaviour
    {
        public TMP_Text Name;
        public Image Image;
    }
}
