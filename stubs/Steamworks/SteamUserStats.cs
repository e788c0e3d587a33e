// Stand-in for the Steamworks API's SteamUserStats, written for this project: achievements and
// stats kept in memory, each change and each progress report printed.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();
		static readonly Dictionary<string, int> intStats = new Dictionary<string, int>();

		static SteamUserStats()
		{
			EngineHost.onReset += () =>
			{
				achieved.Clear();
				intStats.Clear();
			};
		}
		public static bool StoreStats() { return true; }

		public static bool SetAchievement(string pchName)
		{
			if (achieved.Add(pchName))
				EngineHost.Print("steam: achievement " + pchName);
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = achieved.Contains(pchName);
			return true;
		}

		public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
		{
			EngineHost.Print("steam: progress " + pchName + " " + nCurProgress + "/" + nMaxProgress);
			return true;
		}

		public static bool SetStat(string pchName, int nData)
		{
			int old;
			if (!intStats.TryGetValue(pchName, out old) || old != nData)
				EngineHost.Print("steam: stat " + pchName + " = " + nData);
			intStats[pchName] = nData;
			return true;
		}

		public static bool GetStat(string pchName, out int pData)
		{
			// This stub reports success, with 0, for a stat that was never set; Steamworks returns
			// false when the stat does not exist.
			intStats.TryGetValue(pchName, out pData);
			return true;
		}
	}
}
