// Stand-in for the Steamworks API's SteamUserStats, written for this project: achievements and
// stats kept in memory, each change printed.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();
		static readonly Dictionary<string, int> intStats = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floatStats = new Dictionary<string, float>();

		static SteamUserStats()
		{
			EngineHost.onReset += () =>
			{
				achieved.Clear();
				intStats.Clear();
				floatStats.Clear();
			};
		}

		public static bool RequestCurrentStats() { return true; }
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

		public static bool ClearAchievement(string pchName)
		{
			if (achieved.Remove(pchName))
				EngineHost.Print("steam: achievement cleared " + pchName);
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

		public static bool SetStat(string pchName, float fData)
		{
			float old;
			if (!floatStats.TryGetValue(pchName, out old) || old != fData)
				EngineHost.Print("steam: stat " + pchName + " = " + fData.ToString(System.Globalization.CultureInfo.InvariantCulture));
			floatStats[pchName] = fData;
			return true;
		}

		public static bool GetStat(string pchName, out int pData)
		{
			intStats.TryGetValue(pchName, out pData);
			return true;
		}

		public static bool GetStat(string pchName, out float pData)
		{
			floatStats.TryGetValue(pchName, out pData);
			return true;
		}

	}
}
