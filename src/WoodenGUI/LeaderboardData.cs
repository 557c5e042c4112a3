/*
 * Plain data for one leaderboard entry: a name and avatar id.
 */
using UnityEngine;

namespace WoodenGUI
{
    public class LeaderboardData
    {
        public string name;
        public int avatarId;
    }
}
