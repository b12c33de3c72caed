/*
 * A game-loop step that returns itself while PC.IsAllBubbleStable is false and then works in two
 * stable passes. The first pass sets isWait and calls PC.Match. The next pass calls
 * PC.SendEndlessScore when matchCount is positive, then SetPopCombo, Drop with the collections
 * stored by SetUnlinkBubbles, and SetDropCombo, and finally resets and returns PC.cloudPump.
 * ResetPump and InitPump clear isWait so the next run starts from the first pass again.
 */
using System.Collections.Generic;
using BM.Configs;
using UnityEngine;
using BM;

public class MatchPump : GamePump
{
	private System.Collections.Generic.Dictionary<BubbleHandler, List<BubbleHandler>> dropBubbles = new System.Collections.Generic.Dictionary<BubbleHandler, List<BubbleHandler>>();
	private System.Collections.Generic.List<BubbleHandler> wingBubbles = new List<BubbleHandler>();
	private System.Collections.Generic.List<BubbleHandler> wingCovers = new List<BubbleHandler>();
	public override PUMP_STATE State
	{
		get { return PUMP_STATE.MATCH; }
	}

	private bool isWait;
	public int matchCount;

	public void SetUnlinkBubbles(
		Dictionary<BubbleHandler, List<BubbleHandler>> _dropBubbles,
		List<BubbleHandler> _wingBubbles,
		List<BubbleHandler> _wingCovers)
	{
		// The caller's collections are kept by reference, not copied, so the Clear calls in
		// ResetPump and InitPump empty those same objects.
		dropBubbles = _dropBubbles;
		wingBubbles = _wingBubbles;
		wingCovers = _wingCovers;
	}

	public System.Collections.Generic.Dictionary<BubbleHandler, List<BubbleHandler>> GetUnlinkBubbles()
	{
		return dropBubbles;
	}
	public override GamePump Next()
	{
		if (!PC.IsAllBubbleStable())
		{
			return this;
		}

		if (isWait)
		{
			if (matchCount > 0)
			{
				PC.SendEndlessScore(1, matchCount);
			}
			PC.SetPopCombo();
			PC.Drop(this.dropBubbles, this.wingBubbles, wingCovers);

			PC.SetDropCombo();

			PC.cloudPump.ResetPump();
			if (PC.isUsingItem)
			{
				PC.isUsingItem = false;
			}
			return PC.cloudPump;
		}
		else
		{
			isWait = true;

			PC.Match();
		}

		return this;
	}

	public override void ResetPump()
	{
		isWait = false;
		wingBubbles.Clear();
		wingCovers.Clear();
	}

	public override void InitPump()
	{
		isWait = false;
		dropBubbles.Clear();
		wingBubbles.Clear();
		wingCovers.Clear();
	}
}
