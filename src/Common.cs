/*
 * Static game constants: seven arrays of seven entries each give the sprite names, titles,
 * descriptions, targets, rewards and icons of one challenge per CHALLENGE_NAME value, followed by
 * three shooter outline percentage tables and two level numbers.
 */
using UnityEngine;

public class Common {

	/// <summary>
	/// Members run 0 to 6 and index every challenge array below by position, so the arrays must
	/// keep this order; e.g. Star3 is 2, which selects title "3 Star", target 5 and reward 30.
	/// </summary>
	public enum CHALLENGE_NAME{
		Green,
		Red, 
		Star3,
		Blue,
		Remain,
		Yellow,
		FirstClear,
		// Older names of the same weekdays (PlaySceneHandler.LoseDailyChallengeAchivement).
		Target = Green, Blocker = Red, Spinner = Blue, Block3 = Remain, Bunny = Yellow, Scoop = FirstClear,
	}
	public static int REPEAT_REWARD_LEVEL = 10;
	public static int STAR_COLLECT_COUNT = 20;
	public static string[] CHALLENGE_SPRITE = { "img_bbls_green",
		"img_bbls_red",
		"img_3stars",
		"img_bbls_blue",
		"img_50moves",
		"img_bbls_yellow",
		"img_firstattempt"
	};

	public static string[] CHALENGE_TITLE = { "Green Leaf", 
		"Red Heart",
		"3 Star",
		"Blue Cloud",
		"50 Moves",
		"Yellow Petal",
		"1st Attempt"
	};

	public static string[] CHALLENGE_DESC = { "Pop 100 Green Bubbles!", 
		"Pop 100 Red Bubbles!",
		"Win 5 levels with 3 Star!",
		"Pop 100 Blue Bubbles!",
		"Get a total of 50\nremaining moves!",
		"Pop 100 Yellow Bubbles!",
		"Win 5 levels\nin your first attempt."
	};

	public static int[] CHALLENGE_TARGET = { 100, 
		100,
		5,
		100,
		50,
		100,
		5
	};

	public static int[] CHALLENGE_REWARD = { 30, 
		30,
		30,
		30,
		30,
		30,
		30
	};


	public static string[] CHALLENGE_ICON_SPRITE = {
		"btn_bbl_green",
		"btn_bbl_red",
		"btn_stars",
		"btn_bbl_blue",
		"btn_bbl_50moves",
		"btn_bbl_yellow",
		"btn_trophy"
	};

	public static string[] CHALLENGE_PROGRESS_ICON_SPRITE = {
		"icon_bble_green",
		"icon_bble_red",
		"icon_3stars",
		"icon_bble_blue",
		"icon_50moves",
		"icon_bble_yellow",
		"icon_1stattempt"
	};

	//=============================================================================
	public static int[] OUTLINE_SHOOTER_PERCENT_A = { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10, 0 };
	/// <summary>
	/// Table A steps from 100 down to 0 in tens over eleven entries, while B and C hold seven
	/// entries each; all three end at 0.
	/// </summary>
	public static int[] OUTLINE_SHOOTER_PERCENT_B = { 80, 70, 50, 50, 50, 30, 0 };
	public static int[] OUTLINE_SHOOTER_PERCENT_C = { 100, 100, 100, 100, 100, 50, 0 };

	public static int OUTLINE_ADJUST_LEVEL_A = 51;
	public static int OUTLINE_ADJUST_LEVEL_BC = 31;
	//=============================================================================
}
