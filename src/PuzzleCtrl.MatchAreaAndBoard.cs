/*
 * Finds the bubbles a shot or special bubble affects, then drives the board and bubble animations
 * that follow. GetMatchArea chooses the area by bubble type. Plain colours go to
 * GetStepMatchBubble, a breadth-first search that groups its results by ring distance. Rainbow
 * neighbours go through GetColorTypeStepMatchBubbles, which can split one bubble into two colours.
 * Other methods bounce neighbours after a landing, scroll the grid so the top row stays in view,
 * clear clouds, drop unlinked bubbles, send winged bubbles to edge cells and show combo scores.
 * They share grid, moveShooter, parkingStateInfo and scoreInfo. Finished animations hand their
 * objects back with BMPool.Abandon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using PriveLio.Diagnostics;

public partial class PuzzleCtrl : MonoBehaviour
{
	/// <summary>
	/// Breadth-first search from bubble: entry k of the result holds the bubbles first reached k
	/// steps away, and entry 0 holds only bubble. A neighbour joins only if it is not yet
	/// collected, its cover is absent or a destroy type, and it is a colour and destroy type that
	/// passes IsMatchTarget for matchColor. The search stops after a step that adds no such
	/// neighbour.
	/// </summary>
	public List<List<BubbleHandler>> GetStepMatchBubble(BubbleHandler bubble, int matchColor, bool isContainCopyBubble)
	{
		List<BubbleHandler> matchedBubble = new List<BubbleHandler>();
		List<BubbleHandler> findBubbles = new List<BubbleHandler>();
		List<BubbleHandler> matchNeighborBubbles = new List<BubbleHandler>();
		List<List<BubbleHandler>> matchedBubbles = new List<List<BubbleHandler>>();

		int stepCount = 0;

		findBubbles.Add(bubble);
		matchedBubble.Add(bubble);
		matchedBubbles.Add(new List<BubbleHandler>());
		matchedBubbles[stepCount].Add(bubble);

		bubble.effectTime = 0;
		// stepCount becomes 1 before the loop, so the first ring gets delay 0.1s, the second 0.2s,
		// and so on.
		stepCount++;
		// A start that is not a colour type comes back alone as [[bubble]], with no search.
		if (!IsColorType (bubble.bubbleInfo.t)) {
			return matchedBubbles;
		}

		while (findBubbles.Count > 0)
		{
			// Holds this step's colour matches, which become the next frontier. COPY bubbles are
			// never put here, so the search does not spread out from them.
			matchNeighborBubbles.Clear();
			for (int i = 0; i < findBubbles.Count; i++)
			{
				List<BubbleHandler> neighbors = grid.GetNeighborBubbles(findBubbles[i]);
				for (int j = 0; j < neighbors.Count; j++)
				{
					if (!matchedBubble.Contains(neighbors[j])) {
						BubbleHandler cover = grid.GetCover (neighbors [j].bubbleInfo.x, neighbors [j].bubbleInfo.y);
						if (cover == null || IsDestroyType (cover.bubbleInfo.t)) {
							if (IsColorType (neighbors [j].bubbleInfo.t) && IsDestroyType (neighbors [j].bubbleInfo.t) && IsMatchTarget (neighbors [j], matchColor)) {
								// A step list is created only when the step gets its first hit, so
								// no empty list is ever left at the end.
								if (matchedBubbles.Count <= stepCount) {
									matchedBubbles.Add (new List<BubbleHandler> ());
								}
								matchNeighborBubbles.Add (neighbors [j]);
								matchedBubble.Add (neighbors [j]);
								matchedBubbles [stepCount].Add (neighbors [j]);
								neighbors [j].effectTime = stepCount * 0.1f;
							} else if (isContainCopyBubble && neighbors [j].bubbleInfo.t == (int)(BubbleType.COPY)) {
								if (matchedBubbles.Count <= stepCount) {
									matchedBubbles.Add (new List<BubbleHandler> ());
								}
								// The copy takes the start bubble's colour, not matchColor, which
								// can differ for two-colour bubbles.
								neighbors [j].bubbleInfo.c = bubble.bubbleInfo.c;
								matchedBubble.Add (neighbors [j]);
								matchedBubbles [stepCount].Add (neighbors [j]);
								neighbors [j].effectTime = stepCount * 0.1f;
							}
						}
					}
				}
			}
			// The frontier is replaced, not appended. Bubbles already in matchedBubble are never
			// revisited, so each ring moves outward.
			findBubbles.Clear();
			for (int k = 0; k < matchNeighborBubbles.Count; k++)
			{
				findBubbles.Add(matchNeighborBubbles[k]);
			}

			stepCount++;
		} // until find neighborBubbles
		return matchedBubbles;
	} // GetStepMatchBubble


	/// <summary>
	/// Flat flood fill with no steps, timing or state changes. Unlike GetStepMatchBubble, it
	/// ignores covers and destroy types and skips COPY bubbles. The start is always included, and
	/// it spreads to matching neighbours even when the start itself is not a colour type.
	/// </summary>
	public List<BubbleHandler> GetMatchBubble(BubbleHandler bubble, int matchColor)
	{
		List<BubbleHandler> matchedBubble = new List<BubbleHandler>();
		matchedBubble.Add(bubble);

		// Count is read on each pass, so bubbles appended during the walk are expanded in turn,
		// working as a queue.
		for (int matchedBubbleIndex = 0; matchedBubbleIndex < matchedBubble.Count; matchedBubbleIndex++)
		{
			List<Point> neighborPoints = Coordinate.GetNeighborPoints(new Point(matchedBubble[matchedBubbleIndex].bubbleInfo.x, matchedBubble[matchedBubbleIndex].bubbleInfo.y));
			for (int i = 0, max = neighborPoints.Count; i < max; i++)
			{
				BubbleHandler neighborBubble = grid.Get(neighborPoints[i]);
				if (neighborBubble != null)
				{
					if (!matchedBubble.Contains(neighborBubble))
					{
						if (IsColorType(neighborBubble.bubbleInfo.t) && IsMatchTarget(neighborBubble, matchColor))
						{
							matchedBubble.Add(neighborBubble);
						}
					}
				}
			}
		}
		return matchedBubble;
	} // GetMatchBubble

	/// <summary>
	/// Chooses the affected area by the bubble's type. Each special type returns one list at index
	/// 0: the bubble itself first, then every occupied cell of its area, each set to the matching
	/// *Match state and usually given offsetTime as its delay. Rainbow adds further lists after
	/// index 0. matchColor and isContainCopyBubble matter only in the default branch.
	/// nextMatchBubbles matters only for WATERBALL.
	/// </summary>
	private List<List<BubbleHandler>> GetMatchArea(BubbleHandler bubble, int matchColor, float offsetTime, bool isContainCopyBubble, List<BubbleHandler> nextMatchBubbles)
	{
		List<BubbleHandler> matchedBubble = new List<BubbleHandler>();
		List<List<BubbleHandler>> matchedBubbles = new List<List<BubbleHandler>>();

		List<Point> areaPoints = new List<Point>();

		switch ((BubbleType)bubble.bubbleInfo.t)
		{
		case BubbleType.BOMB: // Bomb
			matchedBubbles.Add(new List<BubbleHandler>());

			bubble.state = global::BubbleState.Bomb;
			bubble.effectTime = offsetTime;
			matchedBubble.Add(bubble);
			matchedBubbles[0].Add(bubble);

			// Radius-2 area plus the bomb's own cell, so whatever the grid holds at that cell is
			// collected and marked BombMatch too.
			List<Point> bombPoints = Coordinate.GetNeighbor2Points(new Point(bubble.bubbleInfo.x, bubble.bubbleInfo.y), 2);
			bombPoints.Add(new Point(bubble.bubbleInfo.x, bubble.bubbleInfo.y));

			for (int i = 0; i < bombPoints.Count; i++)
			{
				BubbleHandler matchBubble = grid.Get(bombPoints[i]);
				if (matchBubble != null)
				{
					matchedBubble.Add(matchBubble);
					matchedBubbles[0].Add(matchBubble);

					matchBubble.state = global::BubbleState.BombMatch;
					matchBubble.effectTime = offsetTime;
				}
			}
			break;

		case BubbleType.ROCKET: // Rocket
			{
				matchedBubbles.Add(new List<BubbleHandler>());

				bubble.state = global::BubbleState.Rocket;
				bubble.effectTime = offsetTime;
				matchedBubble.Add(bubble);
				matchedBubbles[0].Add(bubble);

				// GetRocketArea takes no point, so the area does not depend on this bubble's
				// position here.
				List<Point> rocketPoints = GetRocketArea();
				for (int i = 0, max = rocketPoints.Count; i < max; i++)
				{
					BubbleHandler matchBubble = grid.Get(rocketPoints[i]);
					if (matchBubble != null)
					{
						matchedBubble.Add(matchBubble);
						matchedBubbles[0].Add(matchBubble);

						matchBubble.state = global::BubbleState.RocketMatch;
						matchBubble.effectTime = offsetTime;
					}
				}
			}
			break;
		case BubbleType.LIGHTNING:
			{
				matchedBubbles.Add(new List<BubbleHandler>());

				bubble.state = global::BubbleState.Lightning;
				bubble.effectTime = offsetTime;
				matchedBubble.Add(bubble);
				matchedBubbles[0].Add(bubble);

				List<Point> lightningPoints = new List<Point>();

				// Covers the whole row y, x from 0 to gridWidth-1, including the lightning
				// bubble's own cell.
				for (int i = 0; i < Coordinate.gridWidth; i++)
				{
					lightningPoints.Add(new Point(i, bubble.bubbleInfo.y));
				}
				for (int i = 0, max = lightningPoints.Count; i < max; i++)
				{
					BubbleHandler matchBubble = grid.Get(lightningPoints[i]);
					if (matchBubble != null)
					{
						matchedBubbles[0].Add(matchBubble);
						matchedBubble.Add(matchBubble);

						matchBubble.state = global::BubbleState.LightningMatch;
						matchBubble.effectTime = offsetTime;
					}
				}
			}
			break;
			case BubbleType.RAINBOW:
			{
				// Only direct neighbours are used. COPY neighbours join list 0 with RainbowMatch
				// but get no delay. Each colour neighbour starts its own step search.
				List<Point> rainbowMatchPoints = Coordinate.GetNeighborPoints(new Point(bubble.bubbleInfo.x, bubble.bubbleInfo.y));
				matchedBubbles.Add(new List<BubbleHandler>());

				bubble.state = global::BubbleState.Rainbow;
				bubble.effectTime = offsetTime;
				matchedBubble.Add(bubble);
				matchedBubbles[0].Add(bubble);

				for (int i = 0; i < rainbowMatchPoints.Count; i++)
				{
					BubbleHandler matchBubble = grid.Get(rainbowMatchPoints[i]);
					if (matchBubble != null)
					{
						if(matchBubble.bubbleInfo.t == (int)BubbleType.COPY)
						{
							matchedBubbles[0].Add(matchBubble);
							matchBubble.state = global::BubbleState.RainbowMatch;
						}
						else if (IsColorType (matchBubble.bubbleInfo.t)) 
						{
							// The step lists are appended after the existing ones, so lists from
							// different neighbours follow one another. Past index 0, the index no
							// longer gives a single distance from the rainbow.
							matchedBubbles.AddRange (GetColorTypeStepMatchBubbles(true, matchBubble, offsetTime));
						}
					}
				}
			}
			break;
		case BubbleType.WATERBALL:
			{
				matchedBubbles.Add(new List<BubbleHandler>());

				bubble.state = global::BubbleState.WaterBomb;
				bubble.effectTime = offsetTime;
				matchedBubble.Add(bubble);
				matchedBubbles[0].Add(bubble);

				// Radius 1, one ring smaller than the bomb, and unlike the bomb it leaves out the
				// water bubble's own cell.
				List<Point> waterPoints = Coordinate.GetNeighbor2Points(new Point(bubble.bubbleInfo.x, bubble.bubbleInfo.y), 1);

				for (int i = 0, max = waterPoints.Count; i < max; i++)
				{
					BubbleHandler matchBubble = grid.Get(waterPoints[i]);
					if (matchBubble != null)
					{
						matchedBubble.Add(matchBubble);
						matchedBubbles[0].Add(matchBubble);

						matchBubble.state = global::BubbleState.WaterBombMatch;
						// 아직 터지지 않은 이웃버블들은 효과넣지않음. (내 또는 누군가의 차례임)
						if (!nextMatchBubbles.Contains(matchBubble))
						{
							matchBubble.effectTime = offsetTime;
						}
					}
				}
			}
			break;

		default:
			// Replaces the list wholesale; the state and effectTime set inside GetStepMatchBubble
			// are kept.
			matchedBubbles = GetStepMatchBubble(bubble, matchColor, isContainCopyBubble);
			break;
		} // switch bubble.type

		return matchedBubbles;
	} // GetMatchArea


	/// <summary>
	/// Runs a step search per colour and merges the results by step index. A NORMAL bubble with c
	/// above 9 holds two colours as tens and units digits, e.g. c=37 gives colours 3 and 7. isMatch
	/// is passed on as isContainCopyBubble and also turns on the state marking.
	/// </summary>
	private List<List<BubbleHandler>> GetColorTypeStepMatchBubbles(bool isMatch, BubbleHandler targetBubble, float offsetTime)
	{
		List<BubbleHandler> matchedBubble = new List<BubbleHandler>();
		List<List<BubbleHandler>> matchedBubbles = new List<List<BubbleHandler>>();
		List<int> colors = new List<int> ();

		if (targetBubble.bubbleInfo.t == (int)(BubbleType.NORMAL) && targetBubble.bubbleInfo.c > 9) {
			colors.Add (targetBubble.bubbleInfo.c / 10);
			colors.Add (targetBubble.bubbleInfo.c % 10);
		} else {
			colors.Add (targetBubble.bubbleInfo.c);
		}

		for (int i = 0, max = colors.Count; i < max; i++) {
			List<BubbleHandler> handlers = new List<BubbleHandler> ();
			List<List<BubbleHandler>> local_matchedBubbles = GetStepMatchBubble (targetBubble, colors [i], isMatch);
			for (int j = 0; j < local_matchedBubbles.Count; j++) {
				if (matchedBubbles.Count >= j) {
					matchedBubbles.Add (new List<BubbleHandler> ());
				}
				for (int k = 0; k < local_matchedBubbles [j].Count; k++) {
					// handlers is reset for each colour and removes repeats within one search.
					// matchedBubble spans both colours, so a bubble is listed only under the step
					// where the first colour's search found it.
					if (!handlers.Contains(local_matchedBubbles [j] [k])) {
						handlers.Add(local_matchedBubbles [j] [k]);
						if (!matchedBubble.Contains (local_matchedBubbles [j] [k])) {
							matchedBubble.Add (local_matchedBubbles [j] [k]);
							matchedBubbles [j].Add (local_matchedBubbles [j] [k]);
							// e.g. offsetTime 0.5 at step 2 gives a delay of 0.7s.
							local_matchedBubbles [j] [k].effectTime = offsetTime + j * 0.1f;
							if (isMatch) {
								// A first sighting sets Stay and records the colour. A two-colour
								// bubble is marked only if one of its digits is the colour being
								// searched.
								if (local_matchedBubbles [j] [k].bubbleInfo.c > 9) {
									if (local_matchedBubbles [j] [k].bubbleInfo.c / 10 == colors [i] || local_matchedBubbles [j] [k].bubbleInfo.c % 10 == colors [i]) {
										local_matchedBubbles [j] [k].state = global::BubbleState.Stay;
										local_matchedBubbles [j] [k].matchedColor = colors [i];
									}
								} else {
									local_matchedBubbles [j] [k].state = global::BubbleState.Stay;
									local_matchedBubbles [j] [k].matchedColor = colors [i];
								}
							}
						} else {
							// On a second sighting, e.g. c=37 found by the search for 3 and then
							// for 7, the bubble moves from Stay to Match with matchedColor 7.
							// Single-colour bubbles are left as they were.
							if (isMatch) {
								if (local_matchedBubbles [j] [k].bubbleInfo.c > 9) {
									if (local_matchedBubbles [j] [k].bubbleInfo.c / 10 == colors[i] || local_matchedBubbles [j] [k].bubbleInfo.c % 10 == colors[i]) {
										local_matchedBubbles [j] [k].state = global::BubbleState.Match;
										local_matchedBubbles [j] [k].matchedColor = colors[i];
									}
								}
							}
						}

					}
				}
			}
		}
		return matchedBubbles;
	}

	private void SetRemainGhost()
	{
		grid.SetRemainGhost();
	}

	/// <summary>
	/// Pushes occupied cells within radius 3 of the landing point away from destPosition, with
	/// force inversely proportional to distance. At distance sizeX the factor is 1/0.8 = 1.25, and
	/// at 2*sizeX it is 0.625. Spinner shots skip this.
	/// </summary>
	private void BounceBubbles()
	{
		if (isSpinner) {
			return;
		}
		List<Point> bouncePoints = Coordinate.GetNeighbor2Points(parkingStateInfo.destPoint, 3);
		for (int index = 0; index < bouncePoints.Count; index++)
		{
			BubbleHandler bounceBubble = grid.Get(bouncePoints[index]);
			BubbleHandler bounceCoverBubble = grid.GetCover(bouncePoints[index]);
			if (bounceBubble != null)
			{
				Vector3 normal = Vector3.Normalize(bounceBubble.transform.position - parkingStateInfo.destPosition);
				float distance = Mathf.Abs(Vector3.Distance(bounceBubble.transform.position, parkingStateInfo.destPosition));
				normal = normal * (Coordinate.sizeX / distance) / 0.8f;
				if (bounceBubble == moveShooter)
				{
					// The landed shooter is pushed the opposite way from its computed push
					// direction.
					normal = -normal;
				}
				// A bubble lying exactly on destPosition is not bounced. A cover in the same cell
				// gets the same push so it stays aligned.
				if (distance > 0f)
				{
					Bounce(bounceBubble.gameObject, normal, 0.1f, distance);
					if (bounceCoverBubble != null)
					{
						Bounce(bounceCoverBubble.gameObject, normal, 0.1f, distance);
					}
				}
			}
		}
	}

	public void Bounce(GameObject go, Vector3 offset, float offsetFloat, float distance)
	{
		if (go == null)
		{
			return;
		}
		// Finishing any running tween first makes from the rest position, so repeated bounces
		// don't drift the bubble.
		HOTween.Complete(go.transform);
		Vector3 from = go.transform.localPosition;
		Sequence sequence = new Sequence(new SequenceParms().Id(go.GetInstanceID().ToString()));
		// Goes out by offset*offsetFloat in x and y over 0.1s, then eases back to from over 0.3s;
		// z is unchanged. The sequence Id is the object's instance ID.
		sequence.Append(HOTween.To(go.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(from.x + offset.x * offsetFloat, from.y + offset.y * offsetFloat, from.z)).Ease(EaseType.EaseOutQuad)));
		sequence.Append(HOTween.To(go.transform, 0.3f, "localPosition", from));
		sequence.Play();
	}

	public void BoardPosition(bool isStart, Action<float> returnTime)
	{
		// returnTime is called with 0 once the scroll wait has passed.
		StartCoroutine(CoBoardPosition(isStart, returnTime));
	}

	/// <summary>
	/// Scrolls the grid so the highest row stays in view, then fires the ready, reset and shine
	/// callbacks. For a start it first drops the grid 15 rows and raises shooterBoard 15 rows so
	/// both slide into place.
	/// </summary>
	private IEnumerator CoBoardPosition(bool isStart, Action<float> returnTime)
	{
		testTime = 0f;
		if (isStart)
		{
			shooterState = ShooterState.None;
		}

		isTryBoardPosition = false;
		int topBubbleY = grid.GetHighY();
		Vector3 targetPosition = Vector3.zero;

		if(isSpinner == true)
		{
			// Spinner mode centres the spinner point and jumps there at once, so any start slide
			// begins 15 rows below that centre.
			targetPosition =  -Coordinate.PuzzleToWorld(Coordinate.spinnerPoint);
			grid.transform.localPosition = targetPosition;
		}
		else if (topBubbleY >= 9)
        {
			// The grid moves only once the top row reaches 9. For example, top row 12 gives y =
			// sizeY*3.9 - invisiableAreaY. Below 9 the target stays at zero.
			targetPosition = new Vector3(0, Coordinate.sizeY * ((float)topBubbleY - 8.1f) - invisiableAreaY, 0);
		}
		grid.SetCopyShine(topBubbleY);

		if (isStart) {
			if(isSpinner == true)
			{
				grid.transform.localPosition = grid.transform.localPosition 
					+ Vector3.down * (Coordinate.sizeY * 15);
			}
			else
			{
				grid.transform.localPosition = grid.transform.localPosition
					+ Vector3.down * (Coordinate.sizeY * 15);
			}

		}
		// Moves at 15 units per second, e.g. a distance of 30 gives playtime 2s.
		float playtime = Vector3.Distance(grid.transform.localPosition, targetPosition) / 15f;

		if (isStart) {
			Vector3 targetBoardPosition = shooterBoard.transform.position + Vector3.up * (Coordinate.sizeY * 15f);
			HOTween.To(shooterBoard.transform, playtime, new TweenParms().Prop("position", targetBoardPosition).OnComplete(delegate()
			{
				// spinner bubble parenting condition -> it makes shooter center when shot bubble is spinner
				if(isSpinner == true)
				{
					// When the board tween ends, the bubble at spinnerPoint is moved under
					// spinnerCenter's parent, 2 units toward the camera.
					Component co = grid.Get(Coordinate.spinnerPoint);
					co.transform.parent = spinnerCenter.transform.parent;
					co.transform.localPosition = spinnerCenter.transform.localPosition + Vector3.back * 2;
				}
			}));
		}

		HOTween.To(grid.transform, playtime, new TweenParms().Prop("localPosition", targetPosition));
		if (playtime > 1)
        {
			// e.g. playtime 2 waits 1.5s, so the callbacks below fire before the tween ends. Short
			// moves wait their full time.
			yield return new WaitForSeconds(playtime - 0.5f); //speed refactoring (moving + bounce = totaltime->fix to boardingtime only)
		}
        else
        {
			yield return new WaitForSeconds(playtime);
		}

		if (isStart && onPuzzleReady != null)
        {
			onPuzzleReady();
		}

		IsStart = false;

		if (returnTime != null)
		{
			returnTime(0f);
		}

		changeShine.StartAnimation();

		if (onItemReset != null)
        {
			onItemReset();
		}
	} // CoBoardPosition

	/// <summary>
	/// Removes the landed shooter from the grid at once, plays its match animation with no score
	/// and pools it when done. It finishes on its first step.
	/// </summary>
	private IEnumerator CoWoodBubble()
	{
		int x = this.moveShooter.bubbleInfo.x;
		int y = this.moveShooter.bubbleInfo.y;

		grid.Destroy(x, y);

		StartCoroutine(
				moveShooter.CoAnimationMatch(
					(BubbleType)this.moveShooter.bubbleInfo.t,
					0,
					1,
					false,
					this.moveShooter.bubbleInfo.c,
					delegate(BubbleHandler handler, int _score)
					{
						Debugger.Assert(handler != null, "CoWoodBubble handler == null");
						if (handler != null)
						{
							BMPool.Abandon(handler.gameObject);
						}
					}
				));

		yield break;
	} // CoWoodBubble

	/// <summary>
	/// Marks each distinct CLOUD bubble next to the shooter's cell with the Cloud state. Repeats
	/// are detected by gameObject, so a cloud seen twice is listed once.
	/// </summary>
	public void SetCloudState()
	{
		List<BubbleHandler> findCloudBubbles = new List<BubbleHandler>();

		List<Point> neighborPoints = Coordinate.GetNeighborPoints(new Point(moveShooter.bubbleInfo.x, moveShooter.bubbleInfo.y));

		for (int i = 0; i < neighborPoints.Count; i++)
		{
			BubbleHandler targetBubble = grid.Get(neighborPoints[i]);
			if (targetBubble != null)
			{
				int findCloudIndex = findCloudBubbles.FindIndex(item => item.gameObject == targetBubble.gameObject);
				if (findCloudIndex < 0)
				{
					if (targetBubble.bubbleInfo.t == (int)BubbleType.CLOUD)
					{
						findCloudBubbles.Add(targetBubble);
					}
				}
			}
		}

		// True whenever at least one cloud was collected, so any adjacent cloud gets the state.
		if (findCloudBubbles.FindIndex(item => item.bubbleInfo.t == (int)BubbleType.CLOUD) >= 0)
		{
			for (int i = 0; i < findCloudBubbles.Count; i++)
			{
				findCloudBubbles[i].state = global::BubbleState.Cloud;
			}
		}
	}

	public void SetRemainCloudState()
	{
		// Which clouds count as unlinked is decided by grid.GetUnLinkCloud.
		List<BubbleHandler> cloudBubbles = grid.GetUnLinkCloud();
		for (int i = 0; i < cloudBubbles.Count; i++)
		{
			cloudBubbles[i].state = global::BubbleState.Cloud;
		}
	}

	/// <summary>
	/// Clears every cloud bubble on the board. Each one is removed from the grid, then animated,
	/// and its callback adds score and pools the object.
	/// </summary>
	public void CloudBubble(Action<float> returnTime)
	{
		List<BubbleHandler> cloudBubbles = grid.GetCloudBubbles();
		for (int i = 0; i < cloudBubbles.Count; i++)
		{
			cloudBubbles[i].effectTime = 0f;
			int x = cloudBubbles[i].bubbleInfo.x;
			int y = cloudBubbles[i].bubbleInfo.y;

			if (cloudBubbles[i].bubbleInfo.t == (int)BubbleType.CLOUD_MISSION)
			{
				// The cloud cover is removed first, so the bubble under it is animated and scored
				// on its own. MISSION bubbles are also reported to missionCtrl.
				grid.DestroyCover(x, y);

				BubbleHandler inBubble = grid.Get(x, y);
				if (inBubble != null)
				{
					if (inBubble.bubbleInfo.t == (int)(BubbleType.MISSION))
					{
						missionCtrl.SetMission(inBubble, null);
					}
					StartCoroutine(
						inBubble.CoAnimationCloud(
							0,
							new Point(x, y),
							1,
							true,
							delegate(BubbleHandler handler, int _score)
							{
								if (scoreInfo.matchBubbles.Contains(handler))
								{
									scoreInfo.matchBubbles.Remove(handler);
								}
								scoreInfo.score += _score;
								// The #,##0 format adds thousands separators, e.g. 12345 becomes
								// 12,345.
								scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
								AddScore(0, _score);
								scoreProgress.SetProgress(scoreInfo);
								Debugger.Assert(handler != null, "CoCloudBubble handler == null");
								{
									if (handler != null)
									{
										BMPool.Abandon(handler.gameObject);
									}
								}
							}
						)
					);
				}
			}

			grid.Destroy(x, y);
			StartCoroutine(
				cloudBubbles[i].CoAnimationCloud(
					0,
					new Point(x, y),
					1,
					true,
					delegate(BubbleHandler handler, int _score)
					{
						if (scoreInfo.matchBubbles.Contains(handler))
						{
							scoreInfo.matchBubbles.Remove(handler);
						}
						scoreInfo.score += _score;
						scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
						AddScore(0, _score);
						scoreProgress.SetProgress(scoreInfo);
						Debugger.Assert(handler != null, "CoCloudBubble handler == null");
						if (handler != null)
						{
							BMPool.Abandon(handler.gameObject);
						}
					}
				)
			);
		}

		// Callers get 0.5s when at least one cloud was cleared and 0 otherwise.
		if (returnTime != null && cloudBubbles.Count > 0)
		{
			returnTime(0.5f);
		} else if (returnTime != null)
		{
			returnTime(0f);
		}
	} // CloudBubble

	private void SetState(List<List<BubbleHandler>> matchBubbles, BubbleState state)
	{
		for (int i = 0, max = matchBubbles.Count; i < max; i++)
		{
			for (int j = 0, sub_max = matchBubbles[i].Count; j < sub_max; j++)
			{
				matchBubbles[i][j].state = state;
			}
		}
	}

	private IEnumerator CoWaitAnimation(Animator animator)
	{
		// do-while waits at least one frame before checking, so an animator that has not started
		// yet is not pooled at once.
		do
		{
			yield return null;
		} while (AnimatorIsPlaying(animator));

		BMPool.Abandon(animator.gameObject);
	}

	private bool AnimatorIsPlaying(Animator animator)
	{
		// Returns true while normalizedTime is below 1, the end of the first loop; the check is only
		// on layer 0.
		return 1f > animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

	/// <summary>
	/// Places the combo label centred on the x span, 1.5 below the lowest point. E.g. points (1,4),
	/// (3,2) and (5,6) give (3, 0.5). An empty list leaves the start values and gives (0, 997.5).
	/// </summary>
	private Vector3 GetComboPosition(List<Vector3> positions)
	{
		float maxX = -999;
		float minX = 999;
		float minY = 999;
		for (int i = 0; i < positions.Count; i++)
		{
			if (positions[i].x > maxX)
			{
				maxX = positions[i].x;
			}
			if (positions[i].x < minX)
			{
				minX = positions[i].x;
			}
			if (positions[i].y < minY)
			{
				minY = positions[i].y;
			}
		}

		return new Vector3((maxX + minX) / 2, minY - 1.5f, 0f);
	}

	private IEnumerator CoPopComboAnimation(float returnTime)
	{
		yield return new WaitForSeconds(returnTime);

		Vector3 comboPosition = GetComboPosition(scoreInfo.popComboPositions);

		BubbleComboScoreHandler comboScore = BMPool.GetItem<BubbleComboScoreHandler>("BubbleComboScore");
		comboScore.transform.SetParent(transform.parent);
		// Put 55 units toward the camera so it draws above the bubbles.
		comboScore.transform.position = comboPosition + Vector3.back * 55;

		// e.g. popScore 100 with multiplier 3 gives 300. popCombo must be a valid index into
		// popComboMultiple.
		int multipleScore = scoreInfo.popScore * scoreInfo.popComboMultiple[scoreInfo.popCombo];
		string[] praiseTexts = { "GOOD!", "GREAT!", "COOL!", "NICE!", "AWESOME!", "AMAZING!" };
		string text = string.Format("{0}\n{1}", multipleScore, praiseTexts[UnityEngine.Random.Range(0, praiseTexts.Length)]);

		comboScore.SetData(text);

		scoreInfo.score += multipleScore;

		scoreProgress.SetProgress(scoreInfo);
		scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);

		if (GameManager._Instance.IsEndlessModel)
		{
			if (multipleScore > 0)
			{
				// Only positive combo scores are reported in endless mode, with code 3.
				gamePlayModule.SendEndlessScore(3, multipleScore, 0);
			}
		}
	}

	/// <summary>
	/// Marks bubbles no longer linked, found from the landing row, as Drop. If none drop, the
	/// shooter goes to Stay. An empty board returns an empty list without changing shooterState.
	/// </summary>
	public List<BubbleHandler> GetUnlinkBubbles()
	{
		if (grid.GetRemainCount() <= 0)
		{
			return new List<BubbleHandler>();
		}

		List<BubbleHandler> unLinkBubbles = grid.GetUnLinkBubble(parkingStateInfo.destPoint.y);
		for (int i = 0; i < unLinkBubbles.Count; i++)
		{
			unLinkBubbles[i].state = global::BubbleState.Drop;
		}
		if (unLinkBubbles.Count > 0)
		{
			Scene.SendMessage<PlaySceneHandler>("ShowTutorial", (int)TutorialNote.DROP);
		}
		else
		{
			shooterState = ShooterState.Stay;
		}

		return unLinkBubbles;
	}

	/// <summary>
	/// Drops every unlinked bubble found by grid.GetUnLinkBubble(20). All are marked Drop before
	/// any is removed from the grid.
	/// </summary>
	public void Drop2()
	{
		List<BubbleHandler> dropUnlinkBubbles = grid.GetUnLinkBubble(20);
		if (dropUnlinkBubbles.Count <= 0)
		{
			return;
		}

		for (int i = 0, max = dropUnlinkBubbles.Count; i < max; i++)
		{
			dropUnlinkBubbles[i].state = global::BubbleState.Drop;
		}

		for (int i = 0; i < dropUnlinkBubbles.Count; i++)
		{
			int x = dropUnlinkBubbles[i].bubbleInfo.x;
			int y = dropUnlinkBubbles[i].bubbleInfo.y;

			BubbleHandler coverBubble = grid.GetCover(x, y);
			BubbleHandler creatorBubble = grid.GetCreator(x, y);

			// The bubble, its cover and its creator leave the grid before animating, so grid
			// lookups during the fall no longer see them.
			grid.Destroy(x, y, true);
			grid.DestroyCover(x, y);
			grid.DestroyCreator(x, y);

			Vector3 start = dropUnlinkBubbles[i].transform.position;
			// Lands at dropPosition's height with x moved up to 3 units either way, clamped to
			// minX..maxX.
			Vector3 end = new Vector3(
								Mathf.Clamp(UnityEngine.Random.Range(start.x - 3, start.x + 3), minX, maxX),
								dropPosition.transform.position.y,
								dropPosition.transform.position.z);

			float stagger = UnityEngine.Random.Range(0f, 0.5f);
			end.y = end.y + stagger;
			// Speed follows fall height: a 6.5 drop gives 1, 3.25 gives 0.5. A result at or below
			// 0 becomes 0.7, and anything above 1 is capped at 1, before a jitter of up to 0.05
			// either way.
			float speed = (start.y - end.y) / (6.5f);
			speed = speed <= 0 ? 0.7f : speed > 1f ? 1f : speed;
			speed += UnityEngine.Random.Range(-0.05f, 0.05f);

			StartCoroutine(
				dropUnlinkBubbles[i].CoAnimationDrop(
				0,
				speed,
				start,
				end,
				new Point(x, y),
				delegate(BubbleHandler handler, int _score)
				{
					Debugger.Assert(handler != null, "CoDropBubble handler == null");
					if (handler != null)
					{
						BMPool.Abandon(handler.gameObject);
					}
				}
			)
			);

			// The cover falls 1 unit toward the camera. The z shifts add up, so the creator falls
			// 3 units toward it, drawn above both.
			start.z += -1;
			end.z += -1;
			if (coverBubble != null)
			{
				StartCoroutine(
					coverBubble.CoAnimationDrop(
					0,
					speed,
					start,
					end,
					new Point(x, y),
					delegate(BubbleHandler handler, int _score)
					{
						Debugger.Assert(handler != null, "CoDropBubble handler == null");
						if (handler != null)
						{
							BMPool.Abandon(handler.gameObject);
						}
					}
				));
			}

			start.z += -2;
			end.z += -2;
			if (creatorBubble != null)
			{
				StartCoroutine(
					creatorBubble.CoAnimationDrop(
					0,
					speed,
					start,
					end,
					new Point(x, y),
					delegate(BubbleHandler handler, int _score)
					{
						Debugger.Assert(handler != null, "CoDropBubble handler == null");
						if (handler != null)
						{
							BMPool.Abandon(handler.gameObject);
						}
					}
				));
			}
		}
	}
	/// <summary>
	/// 버블 드랍.
	/// </summary>
	public void Drop(Dictionary<BubbleHandler, List<BubbleHandler>> dropBubbles, List<BubbleHandler> wingBubbles, List<BubbleHandler> wingCovers)
	{
		// Winged bubbles prefer edge points from GetEdgeBubblePointsInScreen(false) and use the
		// true call only when that is empty.
		DropBubbleScore = 0;
		// 날아다니는 버블 처리
		if(wingBubbles != null && wingBubbles.Count > 0)
        {
			//edge bubbles
			List<Point> points = grid.GetEdgeBubblePointsInScreen(false);
			if (points.Count == 0)
			{
				points = grid.GetEdgeBubblePointsInScreen(true);
			}
			StartCoroutine(CoFly(points, wingBubbles, wingCovers));
		}

		int dropCount = 0;

		// The count for the praise effect is this turn's pops plus the bubbles dropped.
		dropCount += matchPump.matchCount;

		dropCount += dropBubbles.Count;

		AnimationGoodJob(dropCount);

		// 이후 버블 드랍
		StartCoroutine(
			CoDropBubble(dropBubbles, delegate (float a)
			{
				// Once the drop coroutine calls back, the drop count is reported to the endless
				// score with code 2.
				SendEndlessScore(2, dropBubbles.Count);
			})
		);
	}

	private void AnimationGoodJob(int popNDropCount)
    {
		// Thresholds: 30 or more shows goodjob2, 15 to 29 shows goodjob1, below 15 shows nothing.
		if(popNDropCount >= 30)
        {
			goodjob2.SetActive(true);
			StartCoroutine(CoInactiveGoodjob());
			BMSoundHelper.Play("play_30bubbles");
		}
		else if(popNDropCount >= 15)
        {
			goodjob1.SetActive(true);
			StartCoroutine(CoInactiveGoodjob());
			BMSoundHelper.Play("play_15bubbles");
		}
	}

	/// <summary>
	/// Moves each winged bubble and its cover to an edge cell. wingCovers is indexed alongside
	/// wingBubbles, so it needs at least as many entries. The whole loop runs in one frame.
	/// </summary>
	private IEnumerator CoFly(List<Point> points, List<BubbleHandler> wingBubbles, List<BubbleHandler> wingCovers)
	{
		Data.Bubble bubbleInfo = new Data.Bubble();
		for (int i = 0, max = wingBubbles.Count; i < max; i++)
		{
			Point endPoint = points[UnityEngine.Random.Range(0, points.Count)];
			// A chosen point is removed so no two winged bubbles share a cell until the list is
			// refilled.
			points.Remove(endPoint);

			bubbleInfo.x = endPoint.x;
			bubbleInfo.y = endPoint.y;

			// Positions are saved before grid.Set and SetCover and restored after, so the flight
			// starts from where the bubble is now.
			Vector3 curPosBubble = wingBubbles[i].transform.position;
			Vector3 curPosCover = wingCovers[i].transform.position;

			grid.Set(new Point(bubbleInfo.x, bubbleInfo.y), wingBubbles[i]);
			grid.SetCover(new Point(bubbleInfo.x, bubbleInfo.y), wingCovers[i]);

			wingBubbles[i].transform.position = curPosBubble;
			wingCovers[i].transform.position = curPosCover;

			wingBubbles[i].state = global::BubbleState.Fly;
			wingCovers[i].state = global::BubbleState.Fly;

			// 날아오는 버블 처리
			Vector3 startPoint1 = wingBubbles[i].transform.localPosition + Vector3.back * 3f;
			Vector3 endPoint1 = Coordinate.PuzzleToWorld(endPoint.x, endPoint.y) + Vector3.back * 3;
			// The midpoint is pulled 3 toward the camera and moved up to 3 in x, clamped to
			// minX..maxX, so the path curves.
			Vector3 middlePoint1 = (startPoint1 + endPoint1) * 0.5f + Vector3.back * 3;
			middlePoint1.x = Mathf.Clamp(UnityEngine.Random.Range(middlePoint1.x - 3, middlePoint1.x + 3), minX, maxX);
			Vector3[] paths = new Vector3[] { startPoint1, middlePoint1, endPoint1 };

			StartCoroutine(wingBubbles[i].CoFly(paths));
			StartCoroutine(wingCovers[i].CoFly(paths));

			// Once the points are used up, a new set is fetched for the remaining bubbles, with
			// the same false-then-true fallback.
			if (points.Count == 0)
			{
				points = grid.GetEdgeBubblePointsInScreen(false);
				if (points.Count == 0)
				{
					// 원하는 곳에 못 놓음
					points = grid.GetEdgeBubblePointsInScreen(true);
				}
				Debugger.Assert(points.Count > 0, "CoFly - EdgeBubblesCount is zero");
			}
		}

		yield return null;
	}
}
