/*
 * Animates bubbles falling off the board and the end-of-level clear, and classifies bubble type
 * codes. CoDropBubble starts one pooled drop animation per bubble, plus any attached, cover or
 * creator pieces. Each animation is wrapped by CoDropCoroutine, which registers it in
 * dropCoroutines, and the longest estimated fall time is reported through a callback.
 * CoClearAnimation first drops what is left on the board, then turns each remaining shot into a
 * clear bubble tracked in clearCoroutines. Skip stops everything registered in both maps, credits
 * their scores at once and ends the game. The type predicates drive drop, cover and creator
 * handling, and the Change and CreateBubble methods apply per-turn board changes, each reporting a
 * wait time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using UnityEngine;
using Holoville.HOTween;
using PriveLio.Diagnostics;
using Row = System.Collections.Generic.List<BubbleHandler>;
using TMPro;

public partial class PuzzleCtrl : MonoBehaviour
{
    #region Drop

    /// <summary>
    /// Dictionary form: each key is a bubble that falls, and its list holds pieces riding on it.
    /// The loop body never yields, so once started the coroutine launches every drop and calls
    /// returnTime in the same step. Keys whose list is null get score and combo bookkeeping but no
    /// animation and stay in the caller's dictionary; every other key is removed from it.
    /// </summary>
    System.Collections.IEnumerator CoDropBubble(Dictionary<BubbleHandler, List<BubbleHandler>> dropBubbles, Callback<float> returnTime) {
        // With nothing to drop, or no moving shooter, the callback still fires with 0 so a waiting
        // caller is never left without a time.
        if (dropBubbles.Count <= 0 || moveShooter == null) {
            returnTime(0.0f);
            yield break;
        }

        // Captured once before any callback runs: the booster checks inside the lambdas use the
        // shooter type at drop start, not at landing.
        bool isNormalBubble = moveShooter.bubbleInfo.t == 0;
        float sound = 0f;
        float minmumTime = 0f;
        // The keys are copied because entries are removed from dropBubbles inside the loop, and a
        // dictionary cannot be changed while it is enumerated.
        var list = new List<BubbleHandler>(dropBubbles.Keys);
        for (int i = 0, imax = list.Count; i < imax; i++) {
            BubbleHandler dropBubble = list[i];
            // A falling bubble is taken out of the match list so it is tracked only as a dropped
            // bubble.
            if (scoreInfo.matchBubbles.Contains(dropBubble))
                scoreInfo.matchBubbles.Remove(dropBubble);

            int x = dropBubble.bubbleInfo.x;
            int y = dropBubble.bubbleInfo.y;
            var origin = dropBubble.transform.position;
            // The landing x is random within ±3 of the bubble and clamped to [minX, maxX]; for
            // example origin.x 2 rolling 4.5 with maxX 4 lands at 4. y and z come from
            // dropPosition.
            var destination = new Vector3(
                Mathf.Clamp(UnityEngine.Random.Range(origin.x - 3.0f, origin.x + 3.0f), minX, maxX), dropPosition.transform.position.y, dropPosition.transform.position.z);
            float rndY = UnityEngine.Random.Range(0.0f, 0.5f);
            destination.y = destination.y + rndY;
            // The fall time scales with drop height at 6.5 units per second of animation. Origin.y
            // 0 to destination.y -3.25 gives 0.5. A height over 6.5 is capped at 1.0, and a
            // non-positive height (destination not below the bubble) uses 0.7. A ±0.05 jitter is
            // then added.
            float speed = (origin.y - destination.y) / 6.5f;
            speed = speed <= 0.0f ? 0.7f : (speed > 1.0f ? 1.0f : speed);
            speed += UnityEngine.Random.Range(-0.05f, 0.05f);
            // The reported time is the largest speed + 0.3 + sound over all bubbles. Sound grows
            // 0.01 per processed key, so a third bubble with speed 0.5 contributes 0.5 + 0.3 +
            // 0.02 = 0.82.
            if (minmumTime < speed + 0.3f + sound) {
                minmumTime = speed + 0.3f + sound;
            }

            // The drop score and landing spot are accumulated here, before any animation finishes,
            // so CoDropComboAnimation can read the shot's totals.
            scoreInfo.dropScore += dropBubble.GetDropScore();
            scoreInfo.dropComboPositions.Add(destination);

            if (dropBubbles[dropBubble] != null) {
                for (int j = 0, jmax = dropBubbles[dropBubble].Count; j < jmax; j++) {
                    BubbleHandler attached = dropBubbles[dropBubble][j];
                    // Attached pieces fall along the same path as their host, offset by
                    // Vector3.back (z minus 1).
                    var routine = attached.CoAnimationDrop(sound, speed, origin + Vector3.back, destination + Vector3.back, new Point(x, y),
                        (handler, _score) => {
                            // Paused play skips the score update, but the piece is still returned
                            // to the pool below.
                            if (State != GAMESTATE.PAUSE) {                                
                                scoreInfo.score += _score;
                                scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                                AddScore(1, _score);
                                scoreProgress.SetProgress(scoreInfo);
                            }

                            Debugger.Assert(handler != null, "CoDropBubble handler == null");
                            
                            // Charges a booster only while playing with bombs unlocked, none held,
                            // a normal shot and dropCount at most boosterDropCount. This path
                            // starts the charge without incrementing dropCount.
                            if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                                StartCoroutine(CoChargeBooster(handler));
                            }

                            if (handler != null) BMPool.Abandon(handler.gameObject);
                        });
                    StartCoroutine(CoDropCoroutine(routine, attached));
                }

                // A pumpkin is not animated. It is hidden at once, handed to the mission
                // controller, and pooled from that controller's callback. The lambda captures the
                // loop-local dropBubble, so each callback pools its own pumpkin.
                if (dropBubble.bubbleInfo.t == PumkinBubbleData.PUMKIN_BUBBLE_TYPE) {
                    missionCtrl.SetMission(dropBubble, ()=> {
                        BMPool.Abandon(dropBubble.gameObject);
                    });
                    dropBubble.gameObject.SetActive (false);

                    // The pumpkin's score is credited immediately, since no drop callback will
                    // deliver it.
                    if (State != GAMESTATE.PAUSE) {
                        scoreInfo.score += dropBubble.dropScore;
                        scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                        AddScore(1, dropBubble.dropScore);
                        scoreProgress.SetProgress(scoreInfo);
                    }

                    // Here dropCount advances without starting a charge; any charge comes from the
                    // attached pieces' callbacks above.
                    if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                        scoreInfo.dropCount++;
                    }

                }
                else {
                    // Ordinary bubbles animate themselves. On landing they add their score, may
                    // advance dropCount and charge a booster, and go back to the pool.
                    var routine = dropBubble.CoAnimationDrop(sound, speed, origin, destination, new Point(x, y), (handler, _score) => {
                        if (State != GAMESTATE.PAUSE) {
                            scoreInfo.score += _score;
                            scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                            AddScore(1, _score);
                            scoreProgress.SetProgress(scoreInfo);
                        }

                        Debugger.Assert(handler != null, "CoDropBubble handler == null");

                        if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                            scoreInfo.dropCount++;
                            StartCoroutine(CoChargeBooster(handler));
                        }

                        if (handler != null) BMPool.Abandon(handler.gameObject);
                    });
                    StartCoroutine(CoDropCoroutine(routine, dropBubble));
                }

                // Removing the key from the caller's dictionary is safe here because iteration
                // runs over the copied key list.
                dropBubbles.Remove(dropBubble);
                sound += 0.01f;
            }

        }

        returnTime(minmumTime);
    }

    /// <summary>
    /// List form, used by the end-of-level clear. It consumes the caller's list from the front. For
    /// each bubble it also drops any cover or creator at the same cell, so those leave together
    /// with the bubble. Like the dictionary form, it never yields.
    /// </summary>
    System.Collections.IEnumerator CoDropBubble(Row dropBubbles, Callback<float> returnTime) {
        if (dropBubbles.Count <= 0 || moveShooter == null) {
            returnTime(0.0f);
            yield break;
        }

        bool isNormalBubble = moveShooter.bubbleInfo.t == 0;
        float sound = 0f;
        float minmumTime = 0f;
        // Always works on element 0; the Remove at the end drops that first occurrence, so the
        // loop ends once the list is empty.
        while (dropBubbles.Count > 0) {
            if (scoreInfo.matchBubbles.Contains(dropBubbles[0]))
                scoreInfo.matchBubbles.Remove(dropBubbles[0]);

            int x = dropBubbles[0].bubbleInfo.x;
            int y = dropBubbles[0].bubbleInfo.y;
            
            var origin = dropBubbles[0].transform.position;
            var destination = new Vector3(
                Mathf.Clamp(UnityEngine.Random.Range(origin.x - 3.0f, origin.x + 3.0f), minX, maxX), dropPosition.transform.position.y, dropPosition.transform.position.z);
            float rndY = UnityEngine.Random.Range(0.0f, 0.5f);
            destination.y = destination.y + rndY;
            float speed = (origin.y - destination.y) / 6.5f;
            speed = speed <= 0.0f ? 0.7f : (speed > 1.0f ? 1.0f : speed);
            speed += UnityEngine.Random.Range(-0.05f, 0.05f);
            if (minmumTime < speed + 0.3f + sound) {
                minmumTime = speed + 0.3f + sound;
            }

            scoreInfo.dropScore += dropBubbles[0].GetDropScore();
            scoreInfo.dropComboPositions.Add(destination);

            // A cover at the bubble's cell falls with it, drawn at z minus 1 on the same path, and
            // scores and charges through its own callback.
            var cover = grid.GetCover(x, y);
            if (cover != null) {
                var routine = cover.CoAnimationDrop(sound, speed, origin + Vector3.back, destination + Vector3.back, new Point(x, y), (handler, _score) => {
                    if (State != GAMESTATE.PAUSE) {
                        scoreInfo.score += _score;
                        scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                        AddScore(1, _score);
                        scoreProgress.SetProgress(scoreInfo);
                    }

                    Debugger.Assert(handler != null, "CoDropBubble handler == null");

                    if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                        scoreInfo.dropCount++;
                        StartCoroutine(CoChargeBooster(handler));
                    }
                    if (handler != null)
                        BMPool.Abandon(handler.gameObject);
                });
                StartCoroutine(CoDropCoroutine(routine, cover));
            }

            // The creator is taken out of the grid before animating, so it no longer sits at (x,
            // y) while it falls.
            var creator = grid.GetCreator(x, y);
            if (creator != null) {
                grid.DestroyCreator(x, y);
                
                var routine = creator.CoAnimationDrop(sound, speed, origin + Vector3.back, destination + Vector3.back, new Point(x, y), (handler, _score) => {
                    if (State != GAMESTATE.PAUSE) {
                        scoreInfo.score += _score;
                        scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                        AddScore(1, _score);
                        scoreProgress.SetProgress(scoreInfo);
                    }

                    Debugger.Assert(handler != null, "CoDropBubble handler == null");

                    if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                        scoreInfo.dropCount++;
                        StartCoroutine(CoChargeBooster(handler));
                    }
                    if (handler != null)
                        BMPool.Abandon(handler.gameObject);
                });
                StartCoroutine(CoDropCoroutine(routine, creator));
            }

            // The bubble's own drop runs whether or not a cover or creator went with it.
            var dropRoutine = dropBubbles[0].CoAnimationDrop(sound, speed, origin, destination, new Point(x, y), (handler, _score) => {
                if (State != GAMESTATE.PAUSE) {
                    scoreInfo.score += _score;
                    scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                    AddScore(1, _score);
                    scoreProgress.SetProgress(scoreInfo);
                }

                Debugger.Assert(handler != null, "CoDropBubble handler == null");

                if (State == GAMESTATE.PLAY && isUnlockBomb && hasBombBubble == false && isNormalBubble && scoreInfo.dropCount <= boosterDropCount) {
                    scoreInfo.dropCount++;
                    StartCoroutine(CoChargeBooster(handler));
                }
                if (handler != null) {
                    BMPool.Abandon(handler.gameObject);
                }
            });
            StartCoroutine(CoDropCoroutine(dropRoutine, dropBubbles[0]));

            dropBubbles.Remove(dropBubbles[0]);
            sound += 0.01f;
        }

        returnTime(minmumTime);
    }

    /// <summary>
    /// Registers the drop enumerator with its bubble so Skip can stop it and reclaim the object,
    /// then waits for it to finish. The entry is removed only if still present, because Skip may
    /// already have removed it.
    /// </summary>
    System.Collections.IEnumerator CoDropCoroutine(System.Collections.IEnumerator dropCoroutine, BubbleHandler dropBubble) {
        dropCoroutines.Add(dropCoroutine, dropBubble);
        yield return StartCoroutine(dropCoroutine);
        if (dropCoroutines.ContainsKey(dropCoroutine))
            dropCoroutines.Remove(dropCoroutine);
    }

    /// <summary>
    /// Same registration for clear animations, keyed into clearCoroutines, which Skip and
    /// CoClearAnimation also clear.
    /// </summary>
    System.Collections.IEnumerator CoClearCoroutine(System.Collections.IEnumerator clearCoroutine, BubbleHandler clearBubble) {
        clearCoroutines.Add(clearCoroutine, clearBubble);
        yield return StartCoroutine(clearCoroutine);
        if (clearCoroutines.ContainsKey(clearCoroutine))
            clearCoroutines.Remove(clearCoroutine);
    }

    System.Collections.IEnumerator CoDropComboAnimation(float returnTime) {
        // The bonus is this shot's summed drop score times the multiplier for its combo, read before
        // the wait: the next shot may reset both (dropCombo to -1) in the meantime.
        var totalScore = scoreInfo.dropScore * scoreInfo.dropComboMultiple[scoreInfo.dropCombo];
        // The popup position is computed from the landing spots gathered by CoDropBubble, before
        // the wait, for the same reason as the score.
        var pos = GetComboPosition(scoreInfo.dropComboPositions);
        yield return new WaitForSeconds(returnTime);

       // The popup is taken from the pool and parented to this controller's parent, at z minus 55
       // from the combo position.
       var obj = BMPool.GetItem<BubbleComboScoreHandler>("BubbleComboScore");
        obj.transform.SetParent(transform.parent);
        obj.transform.position = pos + Vector3.back * 55.0f;
        
        // Random.Range with ints excludes its upper bound, so any of the six words can appear.
        var wordList = new string[] { "GOOD!", "GREAT!", "COOL!", "NICE!", "AWESOME!", "AMAZING!" };
        var word = string.Format("{0}\n{1}", totalScore, wordList[UnityEngine.Random.Range(0, wordList.Length)]);

        obj.SetData( word );

        // The combo bonus is credited only after the wait, when the popup appears.
        scoreInfo.score += totalScore;
        scoreProgress.SetProgress( scoreInfo );
        scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
       
        // In endless mode, a non-zero bonus is also reported to the play module.
        if (GameManager._Instance.IsEndlessModel && totalScore > 0)
            gamePlayModule.SendEndlessScore(4, totalScore, 0);
    }

    /// <summary>
    /// Finishes the level at once. It stops the clear sequence, stops every tracked drop and clear
    /// animation, credits the score they would have given, and then ends the game.
    /// </summary>
    public void Skip () {
        StopCoroutine("CoClearAnimation");
        
        // Each stopped drop is credited its bubble's dropScore. An entry with no bubble is still
        // removed from the map.
        int dropTotalOffset = 0;
        var items = new List<System.Collections.IEnumerator>(dropCoroutines.Keys);

        for (int i = 0, imax = items.Count; i < imax; i++) {
            if (dropCoroutines[items[i]] != null) {
                StopCoroutine(items[i]);
                dropTotalOffset += dropCoroutines[items[i]].dropScore;
                HOTween.Kill(dropCoroutines[items[i]].transform);
                BMPool.Abandon(dropCoroutines[items[i]].gameObject);
            }
            dropCoroutines.Remove(items[i]);
        }
        // Each stopped clear animation counts a flat 500, and the map is emptied afterwards.
        int clearTotalOffset = 0;
        items = new List<System.Collections.IEnumerator>(clearCoroutines.Keys);
        for (int i = 0, imax = items.Count; i < imax; i++) {
            if (clearCoroutines[items[i]] != null) {
                HOTween.Kill(clearCoroutines[items[i]].transform);
                StopCoroutine(items[i]);
                clearTotalOffset += 500;
                BMPool.Abandon(clearCoroutines[items[i]].gameObject);
            }
        }
        clearCoroutines.Clear();

        // Unused shots also count 500 each. For example, drops scoring 10 and 20, one clear in
        // flight and 3 shots left give 30 + 500 + 1500 = 2030.
        scoreInfo.score += dropTotalOffset;
        scoreInfo.score += clearTotalOffset;
        scoreInfo.score += remainCount * 500;
        scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
        AddScore(0, dropTotalOffset + clearTotalOffset + remainCount * 500);
        scoreProgress.SetProgress(scoreInfo);

        // The remaining count is zeroed and broadcast before EndGame, so listeners see no shots
        // left.
        remainCount = 0;
        if (onClearRemainCount != null)
            onClearRemainCount(remainCount);

        EndGame();
    }

    /// <summary>
    /// End-of-level sequence: drop everything still hanging, wait for the longest fall, then fire
    /// each remaining shot as a clear bubble 0.1 s apart. Only the last clear bubble ends the game.
    /// </summary>
    System.Collections.IEnumerator CoClearAnimation() {
        clearCoroutines.Clear();
        var dropBubbles = grid.GetAllDropBubbles();
        float returnDropTime = 0f;
        if (onClearAnimation != null) {
            onClearAnimation();
        }
            
        // CoDropBubble never yields, so the callback has already set returnDropTime when this
        // yield resumes.
        yield return StartCoroutine(CoDropBubble(dropBubbles, (_returnDropTime) => {
            returnDropTime = _returnDropTime;
        }));

        yield return new WaitForSeconds(0.1f);
        
        yield return new WaitForSeconds(returnDropTime);
        int soundIndex = 0;
        int clearIndex = 1;

        // The game ends right away when no shots remain or in endless mode; otherwise the clear
        // loop below runs.
        if (remainCount != 0 && !GameManager._Instance.IsEndlessModel) { } else {
            EndGame();
            yield break;
        }
        while (remainCount > 0) {
            BubbleHandler clearBubble;
            
            // Queued shooters are used first, in the order current, next, third, fourth. Each is
            // detached from its slot and reparented here.
            if (shooter != null) {
                clearBubble = shooter;
                shooter = null;
                clearBubble.transform.parent = transform;
            }
            else if (nextShooter != null) {
                clearBubble = nextShooter;
                nextShooter = null;
                clearBubble.transform.parent = transform;
            }
            else if (thirdShooter != null) {
                clearBubble = thirdShooter;
                thirdShooter = null;
                clearBubble.transform.parent = transform;
            }
            else if (fourthShooter != null) {
                clearBubble = fourthShooter;
                fourthShooter = null;
                clearBubble.transform.parent = transform;
            }
            else {
                // With the queue empty, a fresh type 0 bubble is pulled from the pool. Its color
                // is picked at random from the level's board colors, and it is placed at the
                // next-shot position.
                Data.Bubble info = new Data.Bubble();
                info.x = 0;
                info.y = 0;
                info.c = currentLevel.boardCondition.color[UnityEngine.Random.Range(0, currentLevel.boardCondition.color.Length)];
                info.t = 0;
                clearBubble = BMPool.GetItem<BubbleHandler>("Bubble", transform);
                clearBubble.SetData(info, BubbleState.Stay);
                clearBubble.transform.position = nextPosition.transform.position;
            }

            clearBubble.gameObject.name = "clearbubble";
            clearBubble.objname = "clearbubble";
            clearBubble.transform.localScale = Vector3.one * Coordinate.sizeX;
            clearBubbles.Add(clearBubble);

            // The count is reported before decrementing, so with 3 left the listener hears 2, then
            // 1, then 0.
            if (onClearRemainCount != null)
                onClearRemainCount(remainCount - 1);

            // Only the final bubble's callback calls EndGame. Its score goes through AddScore with
            // 0 instead of 1.
            if (remainCount == 1) {
                var routine = clearBubble.CoClearAnimation(soundIndex, clearIndex,
                    (handler, _score) => {
                        // Clear scores count only in the FINAL state, so a callback firing after
                        // the state changes adds nothing.
                        if (State == GAMESTATE.FINAL) {
                            scoreInfo.score += _score;
                            scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                            AddScore(0, _score);
                            scoreProgress.SetProgress(scoreInfo);
                        }

                        Debugger.Assert(handler != null, "CoClearAnimation handler == null");
                        if (handler != null) {
                            BMPool.Abandon(handler.gameObject);
                        }

                        EndGame();
                    });
                StartCoroutine(CoClearCoroutine(routine, clearBubble));
            }
            else {
                var routine = clearBubble.CoClearAnimation(soundIndex, clearIndex,
                    (handler, _score) => {
                        if (State == GAMESTATE.FINAL) {
                            scoreInfo.score += _score;
                            scoreText.text = string.Format("{0:#,##0}", scoreInfo.score);
                            AddScore(1, _score);
                            scoreProgress.SetProgress(scoreInfo);
                        }

                        Debugger.Assert(handler != null, "CoClearAnimation handler == null");
                        if (handler != null) {
                            BMPool.Abandon(handler.gameObject);
                        }
                    });
                StartCoroutine(CoClearCoroutine(routine, clearBubble));
            }

            // soundIndex runs 0, 1, 2, 3, 4 and then stays at 4, while clearIndex keeps counting
            // 1, 2, 3 and so on.
            soundIndex = Mathf.Min(4, soundIndex + 1);
            clearIndex++;
            remainCount--;
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion

    #region Bubble Checker

    /// <summary>
    /// Each checker compares a raw type code against BubbleType values or type constants, because
    /// bubble data stores types as ints.
    /// </summary>
    public bool IsRainbowBubble(int type) {
        return type == (int)BubbleType.RAINBOW;
    }

    public bool IsLightningBubble(int type) {
        return type == (int)BubbleType.LIGHTNING;
    }

    public bool IsBombBubble(int type) {
        return type == (int)BubbleType.BOMB;
    }

    /// <summary>
    /// Only ROCKET_C matches here; the other rocket types do not.
    /// </summary>
    public bool IsRocketBubble(int type) {
        return type == (int)BubbleType.ROCKET_C;
    }

    /// <summary>
    /// Lightning and rainbow count as item bubbles.
    /// </summary>
    public bool IsItemBubble(int type) {
        bool check = false;
        if (type == (int)BubbleType.LIGHTNING || type == (int)BubbleType.RAINBOW) {
            check = true;
        }

        return check;
    }

    /// <summary>
    /// Bomb and ROCKET_C count as charging bubbles.
    /// </summary>
    public bool IsChargingBubble(int type) {
        bool check = false;
        if (type == (int)BubbleType.BOMB || type == (int)BubbleType.ROCKET_C) {
            check = true;
        }

        return check;
    }

    /// <summary>
    /// True for the union of item and charging types: lightning, bomb, rainbow and ROCKET_C.
    /// </summary>
    public bool IsUseBomb(int id) {
        bool check = false;
        if (id == (int)BubbleType.LIGHTNING || id == (int)BubbleType.BOMB || 
            id == (int)BubbleType.RAINBOW || id == (int)BubbleType.ROCKET_C) {
            check = true;
        }
        else {
            check = false;
        }

        return check;
    }

    /// <summary>
    /// Types that can match regardless of color.
    /// </summary>
    public bool IsMatchableWithoutColor(int type) {
        bool check = false;
        switch (type) {
            case (int)BubbleType.LIGHTNING:
            case (int)BubbleType.ROCKET:
            case (int)BubbleType.BOMB:
            case (int)BubbleType.RAINBOW:
            case (int)BubbleType.AROUND_MATCH:
            case (int)BubbleType.MULTI_SELECTION:
            case (int)BubbleType.PANGPANG:
            case (int)BubbleType.TRIPLE_MATCH:
            case (int)BubbleType.PLUS:
            case (int)BubbleType.MINUS:
            case (int)BubbleType.SMALL_LIGHT:
                check = true;
                break;
        }
        return check;
    }

    /// <summary>
    /// Used by GetSpecialBubbles to collect the shooter and neighbors that trigger a special
    /// effect.
    /// </summary>
    public bool IsSpecialBubble(int type) {
        bool check = false;
        switch (type) {
            case (int)BubbleType.ROCKET_C:
            case (int)BubbleType.LIGHTNING:
            case (int)BubbleType.BOMB:
            case (int)BubbleType.PANGPANG:
                check = true;
                break;
        }

        return check;
    }

    /// <summary>
    /// Types that can be destroyed. C# needs distinct constant case labels, so the cookie and
    /// pumpkin constants cannot coincide with the enum values listed.
    /// </summary>
    public bool IsDestroyType(int type) {
        bool check = false;
        switch (type) {
            case (int)BubbleType.NORMAL:
            case (int)BubbleType.MISSION:
            case (int)BubbleType.WOOD:
            case (int)BubbleType.LIGHTNING:
            case (int)BubbleType.BOMB:
            case (int)BubbleType.RAINBOW:
            case (int)BubbleType.AROUND_MATCH:
            case (int)BubbleType.MULTI_SELECTION:
            case (int)BubbleType.MORPH:
            case (int)BubbleType.CHARGE:
            case (int)BubbleType.GHOST:
            case (int)BubbleType.COLOR_GHOST:
            case (int)BubbleType.ROCKET:
            case (int)BubbleType.ROCKET_B:
            case (int)BubbleType.ROCKET_L:
            case (int)BubbleType.PANGPANG:
            case (int)BubbleType.TRIPLE_MATCH:
            case (int)BubbleType.PLUS:
            case (int)BubbleType.MINUS:
            case (int)BubbleType.SMALL_LIGHT:
            case (int)BubbleType.CRE_SITRUS:
            case (int)BubbleType.CRE_MISSION:
            case (int)BubbleType.MIN_WOOD:
            case CookieBubbleData.COOKIE_BOMB_TYPE:
            case CookieBubbleData.COOKIE_BOMB1_TYPE:
            case CookieBubbleData.COOKIE_BOMB2_TYPE:
            case CookieBubbleData.COOKIE_BOMB3_TYPE:
            case PumkinBubbleData.PUMKIN_COVER_TYPE:
            case PumkinBubbleData.PUMKIN_BUBBLE_TYPE:                        
                check = true;
                break;
        }
        return check;
    }

    /// <summary>
    /// Types that carry a color.
    /// </summary>
    public bool IsColorType(int type) {
        bool check = false;
        switch (type) {
            case (int)BubbleType.NORMAL:
            case (int)BubbleType.MORPH:
            case (int)BubbleType.ROCKET_B:
            case (int)BubbleType.COLOR_GHOST:
            case (int)BubbleType.ROCKET_L:
            case (int)BubbleType.ROCKET_R:
            case (int)BubbleType.MISSION:
            case (int)BubbleType.CRE_SITRUS:
            case (int)BubbleType.CRE_MISSION:
            case CookieBubbleData.COOKIE_BOMB_TYPE:
            case CookieBubbleData.COOKIE_BOMB1_TYPE:
            case CookieBubbleData.COOKIE_BOMB2_TYPE:
            case CookieBubbleData.COOKIE_BOMB3_TYPE:
            case PumkinBubbleData.PUMKIN_BUBBLE_TYPE:
                check = true;
                break;
        }

        return check;
    }

    public bool IsAroundMatchBubble(int type) {
        bool check = false;
        switch(type) {
            case (int)BubbleType.ROCKET_T:
            case (int)BubbleType.MULTI_SELECTION:
            case (int)BubbleType.TRIPLE_MATCH:
            case (int)BubbleType.AROUND_MATCH:
            case (int)BubbleType.ROCKET_O:
                check = true;
                break;
        }
        return check;
    }

    /// <summary>
    /// Types that occupy a cell's cover slot rather than the bubble itself.
    /// </summary>
    public bool IsCoverType(int t) {
        bool check = false;
        switch (t) {
            case (int)BubbleType.WOOD:
            case (int)BubbleType.PLU_WOOD:
            case (int)BubbleType.MIN_WOOD:
            case (int)BubbleType.MISSION:
            case (int)BubbleType.GHOST:
            case (int)BubbleType.COLOR_GHOST:
                check = true;
                break;
        }

        return check;
    }

    /// <summary>
    /// CRE_SITRUS and CRE_MISSION are the creator types.
    /// </summary>
    bool IsCreatorType(int t) {
        bool chk = false;
        if (t == (int)BubbleType.CRE_SITRUS || t == (int)BubbleType.CRE_MISSION)
            chk = true;

        return chk;
    }

    /// <summary>
    /// A mission or wood cover stays when the bubble under it is a CHARGE type or has a color code
    /// above 9 (for example c = 10). Any other pair returns true.
    /// </summary>
    bool IsDeleteCover(BubbleHandler cover, BubbleHandler bubble) {
        if (cover.bubbleInfo.t == (int)BubbleType.MISSION && bubble.bubbleInfo.t == (int)BubbleType.CHARGE)
            return false;

        if (cover.bubbleInfo.t == (int)BubbleType.MISSION && bubble.bubbleInfo.c > 9)
            return false;

        if (cover.bubbleInfo.t == (int)BubbleType.WOOD && bubble.bubbleInfo.c > 9)
            return false;

        if (cover.bubbleInfo.t == (int)BubbleType.WOOD && bubble.bubbleInfo.t == (int)BubbleType.CHARGE)
            return false;

        return true;
    }

    #endregion

    #region Special Item Function

    /// <summary>
    /// Collects the moving shooter, if it is special, plus each special bubble in a cell
    /// neighboring the shot's parking point. Empty neighbor cells give null from the grid and are
    /// skipped.
    /// </summary>
    List<BubbleHandler> GetSpecialBubbles() {
        var returnList = new List<BubbleHandler>();

        if (moveShooter != null && IsSpecialBubble(moveShooter.bubbleInfo.t))
            returnList.Add(moveShooter);

        var points = Coordinate.GetNeighborPoints(parkingStateInfo.destPoint);
        for (int i = 0; i < points.Count; i++) {
            var handler = grid.Get(points[i]);
            if (handler != null && IsSpecialBubble(handler.bubbleInfo.t))
                returnList.Add(handler);
        }

        return returnList;
    }

    /// <summary>
    /// Sets type 0 on the bubble's info and reapplies it in the Copy state. Type 0 is the code
    /// CoDropBubble treats as a normal shot.
    /// </summary>
    void SetCopyBubble(BubbleHandler copyBubble) {
        var info = copyBubble.bubbleInfo;
        info.t = 0;
        copyBubble.SetData(info, BubbleState.Copy);
    }

    /// <summary>
    /// Starts one morph animation per morph bubble, each with its own random board color, and
    /// reports 0.3 s for the caller to wait.
    /// </summary>
    public void ChangeMorphBubble(Callback<float> returnTime) {
        var bubbles = grid.GetBubbles((int)BubbleType.MORPH, true);
        if (bubbles.Count <= 0)
            returnTime(0f);

        for (int i = 0; i < bubbles.Count; i++) {
            StartCoroutine(bubbles[i].CoChangeMorphBubble(0f, currentLevel.boardCondition.color[UnityEngine.Random.Range(0, currentLevel.boardCondition.color.Length)]));
        }

        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// Starts the spike change on every bubble the grid reports and reports 0.3 s.
    /// </summary>
    public void ChangeSpikeBubble(Callback<float> returnTime) {
        var bubbles = grid.GetChangeSpikeBubbles();
        if (bubbles.Count <= 0)
            returnTime(0f);

        for (int i = 0; i < bubbles.Count; i++) {
            StartCoroutine(bubbles[i].CoChangeSpikeBubble(0f));
        }

        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// Starts the ghost change on every ghost bubble and reports 0.3 s.
    /// </summary>
    public void ChangeGhostBubble(Callback<float> returnTime) {
        var bubbles = grid.GetGhostBubbles();
        if (bubbles.Count <= 0)
            returnTime(0f);

        for (int i = 0; i < bubbles.Count; i++) {
            StartCoroutine(bubbles[i].CoChangeGhostBubble(0f));
        }

        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// Starts the frog change on every frog bubble and reports 0.3 s.
    /// </summary>
    public void ChangeFrogBubble(Callback<float> returnTime) {
        var bubbles = grid.GetFrogBubbles();
        if (bubbles.Count <= 0)
            returnTime(0f);

        for (int i = 0; i < bubbles.Count; i++) {
            StartCoroutine(bubbles[i].CoChangeFrogBubble(0f));
        }

        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// Plus and minus bubbles run the same change coroutine and share one 0.3 s wait.
    /// </summary>
    public void ChangePlusMinusBubble(Callback<float> returnTime) {
        var plusBubbles = grid.GetBubbles((int)BubbleType.PLUS);
        var minusBubbles = grid.GetBubbles((int)BubbleType.MINUS);
        if (plusBubbles.Count + minusBubbles.Count <= 0)
            returnTime(0f);

        for (int i = 0; i < plusBubbles.Count; i++) {
            StartCoroutine(plusBubbles[i].CoChangePlusMinusBubble(0f));
        }

        for (int i = 0; i < minusBubbles.Count; i++) {
            StartCoroutine(minusBubbles[i].CoChangePlusMinusBubble(0f));
        }
        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// True only in endless mode while shots remain.
    /// </summary>
    public bool IsCreatBubble()
    {
        if(GameManager._Instance.IsEndlessModel && remainCount > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each creator of fromType at or above grid.GetHighY() - 10 leaves a toType cover on its own
    /// cell if the cell has none, then moves to a neighbor. For example, with high y 25 the line is
    /// 15, so a creator at y 12 is skipped and one at y 15 acts.
    /// </summary>
    public void CreateBubble(BubbleType fromType, BubbleType toType, Callback<float> returnTime) {
        var creators = grid.GetCreators((int)fromType);

        if (creators.Count <= 0)
            returnTime(0f);

        int clearCheckLine = grid.GetHighY() - 10;

        // destInfo is reused across iterations; every field it passes to Create is set before each
        // call.
        Data.Bubble destInfo = new Data.Bubble();
        for (int i = 0; i < creators.Count; i++) {
            if (creators[i].bubbleInfo.y < clearCheckLine) continue;
            
            if (grid.GetCover(creators[i].bubbleInfo.x, creators[i].bubbleInfo.y) == null) {
                destInfo.x = creators[i].bubbleInfo.x;
                destInfo.y = creators[i].bubbleInfo.y;
                destInfo.c = 0;
                destInfo.t = (int)toType;
                grid.Create(destInfo, currentLevel.boardCondition.color, false, -1f);
                grid.GetCover(creators[i].bubbleInfo.x, creators[i].bubbleInfo.y).AnimationCreateCover(toType);
            }
            var neighbors = grid.GetNeighborBubbles(creators[i]);

            if (neighbors.Count == 0) continue;

            List<BubbleHandler> bubbles = new List<BubbleHandler>();
            bool finish = false;

            // Neighbors are drawn at random. Cells holding a creator are discarded. The first
            // uncovered neighbor of a destroyable type wins at once, and the rest become fallback
            // candidates.
            while (neighbors.Count > 0) {
                int rnd = UnityEngine.Random.Range(0, neighbors.Count);
                var cover = grid.GetCover(neighbors[rnd].bubbleInfo.x, neighbors[rnd].bubbleInfo.y);
                if (grid.GetCreator(neighbors[rnd].bubbleInfo.x, neighbors[rnd].bubbleInfo.y) != null) {
                    neighbors.RemoveAt(rnd);
                    continue;
                }
                if (cover == null && IsDestroyType(neighbors[rnd].bubbleInfo.t)) {
                    MoveCreator(creators[i], neighbors[rnd], fromType);
                    finish = true;
                    break;
                }
                bubbles.Add(neighbors[rnd]);                
                neighbors.RemoveAt(rnd);
            }

            // When no neighbor qualified, the creator moves to a random fallback neighbor; with
            // none, it stays put.
            if (!finish && bubbles.Count > 0) {
                int rnd = UnityEngine.Random.Range(0, bubbles.Count);
                MoveCreator(creators[i], bubbles[rnd], fromType);
            }
        }
        if (returnTime != null)
            returnTime(0.3f);
    }

    /// <summary>
    /// Rebuilds the creator at the target cell instead of moving the object. It removes the old one
    /// from the grid, pools it, and creates a new creator of the same type at toBubble's cell.
    /// </summary>
    void MoveCreator(BubbleHandler fromBubble, BubbleHandler toBubble, BubbleType fromType) {
        grid.DestroyCreator(fromBubble.bubbleInfo.x, fromBubble.bubbleInfo.y);
        BMPool.Abandon(fromBubble.gameObject);

        Data.Bubble destInfo = new Data.Bubble();
        destInfo.x = toBubble.bubbleInfo.x;
        destInfo.y = toBubble.bubbleInfo.y;
        destInfo.c = 0;
        destInfo.t = (int)fromType;
        grid.Create(destInfo, currentLevel.boardCondition.color, false, -2f);

        var handler = grid.GetCreator(toBubble.bubbleInfo.x, toBubble.bubbleInfo.y);
        // The new creator starts where the old one was, 10 units further along -z. Its 0.3 s
        // animation and tween match the 0.3 s CreateBubble reports.
        handler.transform.position = fromBubble.transform.position + Vector3.back * 10;
        StartCoroutine(handler.CoAnimationMoveCreator(0.3f));

        // The destination is the target cell's position with z lowered by 2.
        var destination = Coordinate.PuzzleToWorld(toBubble.bubbleInfo.x, toBubble.bubbleInfo.y);
        destination.z -= 2f;
        TweenParms moveTween = new TweenParms().Prop("localPosition", destination).OnComplete(() => {
        });
        HOTween.To(handler.transform, 0.3f, moveTween);
    }

    /// <summary>
    /// Shows or hides every guide area together.
    /// </summary>
    void GuideAreaActive(bool isActive) {        
        for (int i = 0; i < guideAreas.Count; i++) {
            guideAreas[i].gameObject.SetActive(isActive);
        }
    }
    #endregion
}
