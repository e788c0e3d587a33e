using System.Linq;
using Steamworks;

/// <summary>
/// Steam achievements, each under its enum name; the counted ones keep a Steam stat of the same
/// name. Nothing happens while Steam is not running.
/// </summary>
public static class Achievements
{
	public enum Steam
	{
		A06_Acceptance,
		A07_Deathless,
		A08_OneMindImage,
		A09_AllMindImages,
		A11_Credits,
		A12_AcceptanceLoops,
		A13_DeathCount
	}

	public static void Unlock(Steam achievement)
	{
		bool achieved;
		if(SteamManager.Initialized && !(SteamUserStats.GetAchievement(achievement.ToString(), out achieved) && achieved))
		{
			SteamUserStats.SetAchievement(achievement.ToString());
			SteamUserStats.StoreStats();
		}
	}

	/// <summary>
	/// Adds to the achievement's counter; it unlocks when the counter reaches its goal.
	/// </summary>
	public static void Progress(Steam achievement, int amount)
	{
		int value;
		if(!SteamManager.Initialized)
		{
			return;
		}
		SteamUserStats.GetStat(achievement.ToString(), out value);
		value += amount;
		SteamUserStats.SetStat(achievement.ToString(), value);
		Report(achievement, value);
	}

	/// <summary>
	/// Marks item (0..N-1) as seen in the achievement's stat, a bit mask; it unlocks when all N are.
	/// </summary>
	public static void CheckItem(Steam achievement, int item)
	{
		int seen;
		if(!SteamManager.Initialized)
		{
			return;
		}
		SteamUserStats.GetStat(achievement.ToString(), out seen);
		seen |= 1 << item;
		SteamUserStats.SetStat(achievement.ToString(), seen);
		int count = 0;
		for(int i = 0; i < Goal(achievement); i++)
		{
			count += (seen >> i) & 1;
		}
		Report(achievement, count);
	}

	static void Report(Steam achievement, int value)
	{
		int goal = Goal(achievement);
		if(value >= goal)
		{
			Unlock(achievement);
		}
		else
		{
			SteamUserStats.IndicateAchievementProgress(achievement.ToString(), (uint)value, (uint)goal);
		}
		SteamUserStats.StoreStats();
	}

	static int Goal(Steam achievement)
	{
		switch(achievement)
		{
			// One mind image in each level whose name ends "_m".
			case Steam.A09_AllMindImages: return ProgressManager.lCollection.GetAllLevels().Count(l => l.name.EndsWith("_m"));
			case Steam.A12_AcceptanceLoops: return 10;
			case Steam.A13_DeathCount: return 100;
		}
		return 1;
	}
}
