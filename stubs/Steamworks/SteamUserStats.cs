// Stand-in for Steamworks.NET's SteamUserStats: achievements kept in memory; every name counts as a known achievement.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly HashSet<string> Achievements = new HashSet<string>();
        public static int StoreStatsCount;

        /// <summary>
        /// Any name succeeds here; Steamworks returns false for an achievement the app doesn't
        /// define.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            Achievements.Remove(pchName);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = Achievements.Contains(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            StoreStatsCount++;
            return true;
        }

        internal static void StandInReset()
        {
            Achievements.Clear();
            StoreStatsCount = 0;
        }
    }
}
