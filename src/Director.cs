using System;
using UnityEngine;

// Game-wide state between scenes: item unlock levels, map backgrounds and the daily challenge, whose day,
// progress and claim live in PlayerPrefs (CHALLENGE_DAY, CHALLENGE_REACH_COUNT, CHALLENGE_GET_REWARD).
public class Director : SingletonMonoBehaviour<Director>
{
	// 1-based level numbers from which each item can be used (their tutorials run on these levels).
	public const int unlockBombItem = 7;
	public const int unlockRocketItem = 11;
	public const int unlockRainbowItem = 14;
	public const int unlockLightningItem = 19;

	public static string[] spriteNames = { "bg_01", "bg_02", "bg_03", "bg_04", "bg_05" };

	// Challenge units counted in the current shot, in the current level, and levels played today.
	public static int challengeCount;
	public static int totalChallengeCount;
	public static int challengeTryLevel;

	public static bool isOpenSpin;

	// The number counter runs its coroutines on the scene's TextMeshEx, made when the scene has none.
	public static TextMeshEx textMeshEx
	{
		get { return TextMeshEx.instance != null ? TextMeshEx.instance : new GameObject("TextMeshEx").AddComponent<TextMeshEx>(); }
	}

	static Data.Package[] Packages
	{
		get { return DataContainer<Data.Root>.Data.packages; }
	}

	static string Today
	{
		get { return DateTime.Today.ToString("yyyy/MM/dd"); }
	}

	// The challenge opens once package 1 is cleared to its 20th level; hour 0 is the daily reset.
	public static bool IsDailyChallengeTime()
	{
		Data.Package[] packages = Packages;
		return DateTime.Now.Hour != 0 && packages.Length > 1 && packages[1].levels.Length > 19 && packages[1].levels[19].record.isClear;
	}

	public static bool IsCountingDailyChallenge()
	{
		return PlayerPrefs.GetString("CHALLENGE_DAY", "") == Today;
	}

	public static bool GetDailyChallengeReward()
	{
		return PlayerPrefs.GetInt("CHALLENGE_GET_REWARD", 0) == 1;
	}

	// Sunday, Monday, Wednesday and Friday count bubbles of one colour.
	public static bool IsBubbleMission()
	{
		DayOfWeek day = DateTime.Today.DayOfWeek;
		return day == DayOfWeek.Sunday || day == DayOfWeek.Monday || day == DayOfWeek.Wednesday || day == DayOfWeek.Friday;
	}

	public static void SetDailyChallenge()
	{
		PlayerPrefs.SetString("CHALLENGE_DAY", Today);
		PlayerPrefs.SetInt("CHALLENGE_REACH_COUNT", 0);
		PlayerPrefs.SetInt("CHALLENGE_GET_REWARD", 0);
		PlayerPrefs.SetInt("CHALLENGE_SHOW_TODAY", 0);
		PlayerPrefs.Save();
		challengeCount = 0;
		totalChallengeCount = 0;
		challengeTryLevel = 0;
	}

	// True when the last level of the data set is cleared, so no level is left to play.
	public static bool ClearLastLevel()
	{
		Data.Package last = Packages[Packages.Length - 1];
		return last.levels[last.levels.Length - 1].record.isClear;
	}

	// The 1-based number of the furthest unlocked level.
	public static int GetLastLevelNumber()
	{
		int number = 0;
		foreach (Data.Package package in Packages)
			foreach (Data.Level level in package.levels)
				if (!level.record.locked)
					number = level.levelNumber + 1;
		return number;
	}

	// The 1-based package of a 1-based level: 10 levels in the first package, 20 in each after it.
	public static int GetPackNumber(int levelNumber)
	{
		return (levelNumber + 9) / 20 + 1;
	}

	public static void InitLevelNumber()
	{
		DataContainer<Data.Root>.Data.InitLevelNumber();
	}

	// Endless mode: the cleared level is followed by another random one.
	public void EndlessNextLevel()
	{
		EndlessHandler handler = FindObjectOfType<EndlessHandler>();
		if (handler != null)
			handler.SelectLevel();
	}
}
