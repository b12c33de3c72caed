using System;
using UnityEngine;
using TMPro;

// The level's goal above the board: the ducks to rescue, the mother duck of a spinner level, or
// the colour bubbles left to burst; count shows how many remain.
public class Mission : MonoBehaviour
{
	public tk2dSprite icon;
	public TextMeshPro count;

	public int targetCount;
	int remainCount;

	public void Init(Data.Level level, int bubbleCount)
	{
		if (level.isSpinner) {
			targetCount = 1;
			icon.spriteName = "icon_momduck";
		} else if (level.rubberDuckCount > 0) {
			targetCount = level.rubberDuckCount;
			icon.spriteName = "icon_duck";
		} else {
			targetCount = bubbleCount;
			icon.spriteName = "icon_bubbles";
		}
		SetRemain(targetCount);
	}

	// One target reached (a duck popped or the mother duck freed).
	public void SetMission(BubbleHandler handler, Action onComplete = null)
	{
		SetRemain(remainCount - 1);
		if (onComplete != null)
			onComplete();
	}

	public void SetAllBurstMission(int remain)
	{
		SetRemain(remain);
	}

	public void MissionClear()
	{
		SetRemain(0);
	}

	// "target_remain", as the fail and quit logs write it.
	public string RemainMissionInfo()
	{
		return string.Format("{0}_{1}", targetCount, remainCount);
	}

	void SetRemain(int remain)
	{
		remainCount = Mathf.Max(0, remain);
		count.text = remainCount.ToString();
	}
}
