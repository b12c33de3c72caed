using System.Collections.Generic;
using UnityEngine;

// Score of the level being played, and the pop and drop tally of the shot being resolved.
public class ScoreInfo
{
	public int score;
	public int star;

	// Per shot: what its pops and drops scored, and where they were, for the combo labels.
	public int popScore;
	public int dropScore;
	public List<BubbleHandler> matchBubbles = new List<BubbleHandler>();
	public List<Vector3> popComboPositions = new List<Vector3>();
	public List<Vector3> dropComboPositions = new List<Vector3>();

	// Shots in a row that popped (or dropped); -1 until the first such shot.
	public int popCombo = -1;
	public int dropCombo = -1;
	public int boosterPopCombo = -1;
	// Bubbles dropped by normal shots, towards the bomb booster.
	public int dropCount;

	// Bonus multiplier of the shot's pop (drop) score, indexed by popCombo (dropCombo), which
	// PuzzleCtrl caps at 7 (2).
	public int[] popComboMultiple = { 0, 1, 2, 3, 4, 5, 6, 7 };
	public int[] dropComboMultiple = { 1, 2, 3 };
}
