/*
 * Resolves a shot bubble that has landed. Match gathers the same-colour areas and special
 * neighbours of the landed shooter, sorts them by effectTime, and hands them to CoMatch as a work
 * queue. CoMatch pops each queued bubble, clears its cover and creator, and grows the queue with
 * further areas when the popped bubble is special. Score changes go into the shared scoreInfo,
 * bubbleScore and DropBubbleScore through animation callbacks that hand pooled objects back to
 * BMPool. After the pass, Match clears unlinked bubbles through matchPump, updates the remaining
 * shot count, runs the per-turn bubble changes, and uses IsMatchable and IsMatchTarget to check
 * for a three-bubble colour group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using DataBuilder;
using Holoville.HOTween;
using TMPro;
using UnityEngine;
using Debug = PriveLio.Diagnostics.Debugger;
using Random = UnityEngine.Random;

//
// 퍼즐 Core
//
public partial class PuzzleCtrl : MonoBehaviour
{
    //
    // 화살표 위치서 맞추기
    //
    public void Match()
    {
        // Entry point after a shot settles. While an item is in use it returns at once, so an item
        // effect never runs the normal match pass on top of itself.
        if(isUsingItem)
            return;
        
        // With no landed shooter there is nothing to match. Only the turn bookkeeping runs: the
        // ghost count, the morph, ghost and frog changes, the shooter state reset to Stay, and a
        // new shooter.
        if(moveShooter == null)
        {
            int sPrev = remainCount;
            if(sPrev != remainCount)
                StartCoroutine(CoAnimateRemainCount(remainCount - sPrev));

            SetRemainGhost();
            ChangeMorphBubble(a=>{});
            ChangeGhostBubble(a=>{});
            ChangeFrogBubble(a=>{});
            shooterState = ShooterState.Stay;
            GenerateShooter(false, true);
            return;
        }

        // Snapshot of remainCount before CoMatch runs. Plus and minus bubbles popped in the pass
        // change remainCount, and the difference is animated at the end.
        int pPrev = remainCount;

        // Every bubble CoMatch processes is collected here. CoMatch may take some out again, and
        // the final size becomes matchPump.matchCount.
        List<BubbleHandler> matchBubbles = new List<BubbleHandler>();
        // The work queue handed to CoMatch. GetMatchArea also receives it as its last argument.
        List<BubbleHandler> nextMatchBubbles = new List<BubbleHandler>();
        List<List<BubbleHandler>> attractAreas = new List<List<BubbleHandler>>();
        // Seeded with one empty area so the copy loop further down has a list to walk even when no
        // match was found. GetMatchArea replaces it when the shooter matches.
        attractAreas.Add(new List<BubbleHandler>());
        // b records whether a colour group of at least three exists. It is read again below to
        // decide whether a neighbour of IsAroundMatchBubble type may turn the shooter.
        bool b = IsMatchable(moveShooter);
        // A shooter whose type counts as matchable without colour still collects areas, even when
        // it formed no colour group.
        if (b || IsMatchableWithoutColor(moveShooter.bubbleInfo.t))
        {
            attractAreas = GetMatchArea(moveShooter, moveShooter.bubbleInfo.c, 0, true, nextMatchBubbles);

            // Each area bubble is added to scoreInfo only once. The Contains check stops
            // overlapping areas from adding a bubble's pop score twice, and keeps
            // popComboPositions one-to-one with matchBubbles.
            for(int az = 0, az2 = attractAreas.Count; az < az2; ++az)
            {
                for(int bz = 0, bz2 = attractAreas[az].Count; bz < bz2; ++bz)
                {
                    if(!scoreInfo.matchBubbles.Contains(attractAreas[az][bz]))
                    {
                        scoreInfo.matchBubbles.Add(attractAreas[az][bz]);
                        scoreInfo.popScore += attractAreas[az][bz].GetPopScore();
                        scoreInfo.popComboPositions.Add(attractAreas[az][bz].transform.position);
                    }
                }
            }
        }
        
        // Neighbours are checked apart from colour, so a special bubble next to the landing spot
        // fires even when no group formed.
        List<BubbleHandler> bubbles = grid.GetNeighborBubbles(moveShooter);
        for(int a = 0; a < bubbles.Count; ++a)
        {
            BubbleHandler coverBubble = grid.GetCover(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y);
            // A neighbour is only reachable if it has no cover or its cover is of a destroyable
            // type.
            if(coverBubble == null || IsDestroyType(coverBubble.bubbleInfo.t))
            {
                // A type 19 cover next to the landing spot is removed from the grid at once and
                // animated from time 0. The callback hands its handler back to the pool.
                if(coverBubble != null && coverBubble.bubbleInfo.t == 19)
                {
                    grid.DestroyCover(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y);
                    StartCoroutine(coverBubble.CoAnimationLeaves(0, new Point(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y), 1, true, (handler, _score) =>
                    {
                        Debug.Assert(handler != null, "CoAnimationLeaves handler == null");
                        if (handler != null)
                            BMPool.Abandon(handler.gameObject);
                    }));
                }
                if(IsMatchableWithoutColor(bubbles[a].bubbleInfo.t))
                {
                    // Putting EmptyBomb at -0.1 sorts it ahead of the bubbles at time 0. For times
                    // 0, -0.1 and 0 it is processed first.
                    if(bubbles[a].bubbleInfo.t == (int)BubbleType.EmptyBomb)
                        bubbles[a].effectTime = -0.1f;
                    nextMatchBubbles.Add(bubbles[a]);
                    // CoMatch and MatchCover read hitBubble.bubbleInfo.t to choose the animation
                    // and the cover rules, so every queued bubble needs it set.
                    bubbles[a].hitBubble = moveShooter;
                    
                    if(!scoreInfo.matchBubbles.Contains(bubbles[a]))
                        scoreInfo.matchBubbles.Add(bubbles[a]);
                }   
                
                // This runs only when no colour group formed. The state check lets the first
                // IsAroundMatchBubble neighbour turn the resting shooter into Spike, and later
                // neighbours then see Spike and skip, so CoWoodBubble starts at most once per
                // landing.
                if(!b && IsAroundMatchBubble(bubbles[a].bubbleInfo.t) && moveShooter != null && moveShooter.state == BubbleState.Stay)
                {
                    moveShooter.state = BubbleState.Spike;
                    StartCoroutine(CoWoodBubble());
                }
            }
        }
        
         // Counts the queued neighbours plus every area bubble. A count of zero means CoMatch is
         // not started at all.
         int remainMatchCount = nextMatchBubbles.Count;
        
        for(int index = 0, count = attractAreas.Count; index < count; ++index)
        {
            for(int a = 0, a2 = attractAreas[index].Count; a < a2; ++a)
            {
                // Area bubbles go in after the neighbours. Their order does not matter, because
                // the whole list is sorted by effectTime before use.
                nextMatchBubbles.Add(attractAreas[index][a]);
                attractAreas[index][a].hitBubble = moveShooter;
            }
            remainMatchCount += attractAreas[index].Count;
        }
        
        if(remainMatchCount > 0)
        {
            // SortingByEffectTime empties the list it is given, so the sorted copy has to be
            // reassigned here.
            nextMatchBubbles = SortingByEffectTime(nextMatchBubbles);
            // CoMatch's only yield comes after its loop, so the whole pass runs inside this
            // StartCoroutine call. By the next line, remainCount and matchBubbles already show its
            // result.
            StartCoroutine(CoMatch(nextMatchBubbles, 0, 0, matchBubbles));
        }

        // Example: remainCount 10, and the pass pops a MinusBomb (-2) and a Plus (+1). remainCount
        // ends at 9, and the animation gets a change of -1.
        if(pPrev != remainCount)
            StartCoroutine(CoAnimateRemainCount(remainCount - pPrev));

        SetRemainGhost();
        // Runs after CoMatch has already called grid.Destroy for this pass, so the search for
        // unlinked bubbles works on the board as it stands after the pops.
        SetUnlinkBubbles();
        // Bubbles that CoMatch took back out of matchBubbles, such as non-destroyable types or
        // copy bubbles turned by SetCopyBubble, are not counted here.
        matchPump.matchCount = matchBubbles.Count;
        // Each per-turn change gets an empty completion callback. Match does not wait for any of
        // them.
        ChangeMorphBubble(a=>{});
        ChangeGhostBubble(a=>{});
        ChangeFrogBubble(a=>{});
        ChangePlusMinusBubble(a=>{});
        ChangeSpikeBubble(a=>{});
        CheckBooster();
    }

    /// <summary>
    /// Hides both goodjob objects three seconds after it starts. It only works when started with
    /// StartCoroutine.
    /// </summary>
    private IEnumerator CoInactiveGoodjob()
    {
        yield return new WaitForSeconds(3f);
        goodjob1.SetActive(false);
        goodjob2.SetActive(false);    
    }
    

    /// <summary>
    /// For each bubble that has lost its link, the cover and creator are moved into matchPump's
    /// dictionary. The grid's bubble, cover and creator layers are then cleared, and the collected
    /// sets go back to matchPump.
    /// </summary>
    private void SetUnlinkBubbles()
    {
        List<BubbleHandler> noLinkBubbles = GetUnlinkBubbles();
        Dictionary<BubbleHandler, List<BubbleHandler>> unlinkBubbles = matchPump.GetUnlinkBubbles();
        List<BubbleHandler> stingBubbles = new List<BubbleHandler>();
        List<BubbleHandler> coverBubbles = new List<BubbleHandler>();

        for(int a = 0; a < noLinkBubbles.Count; ++a)
        {
            BubbleHandler coverBubble = grid.GetCover(noLinkBubbles[a].bubbleInfo.x, noLinkBubbles[a].bubbleInfo.y);
            BubbleHandler creatorBubble = grid.GetCreator(noLinkBubbles[a].bubbleInfo.x, noLinkBubbles[a].bubbleInfo.y);
            if(coverBubble != null)
            {
                // These bubbles stay out of the dictionary. stingBubbles and coverBubbles are
                // filled in step, so index i of one belongs to index i of the other.
                if(coverBubble.bubbleInfo.t == 23) // Sting
                {
                    stingBubbles.Add(noLinkBubbles[a]);
                    coverBubbles.Add(coverBubble);
                }
                else
                {
                    // Dictionary.Add throws ArgumentException if matchPump's dictionary already
                    // holds this bubble as a key.
                    unlinkBubbles.Add(noLinkBubbles[a], new List<BubbleHandler>());
                    unlinkBubbles[noLinkBubbles[a]].Add(coverBubble);    
                }
            }
            else
            {
                unlinkBubbles.Add(noLinkBubbles[a], new List<BubbleHandler>());
            }
            
            // A creator joins its bubble's list when that bubble has an entry. A bubble in the
            // sting lists has no entry, so its creator goes straight back to the pool.
            if(creatorBubble != null)
            {
                if(unlinkBubbles.ContainsKey(noLinkBubbles[a]))
                    unlinkBubbles[noLinkBubbles[a]].Add(creatorBubble);
                else
                    BMPool.Abandon(creatorBubble.gameObject);
            }

            // The cells are cleared only after the handlers are collected. The handlers go on to
            // matchPump and are not pooled here.
            grid.Destroy(noLinkBubbles[a].bubbleInfo.x, noLinkBubbles[a].bubbleInfo.y, true);
            grid.DestroyCover(noLinkBubbles[a].bubbleInfo.x, noLinkBubbles[a].bubbleInfo.y);
            grid.DestroyCreator(noLinkBubbles[a].bubbleInfo.x, noLinkBubbles[a].bubbleInfo.y);
        }
        
        matchPump.SetUnlinkBubbles(unlinkBubbles, stingBubbles, coverBubbles);
    }

    /// <summary>
    /// changeCount is worked out by the caller before the clamp. Example: remainCount drops from 1
    /// to -1, so the popup shows -2 while the listeners receive 0.
    /// </summary>
    private IEnumerator CoAnimateRemainCount(int changeCount)
    {
        if(remainCount < 0)
            remainCount = 0;
            
        // After 0.3 seconds a pooled popup is placed under currentPosition, 50 units toward the
        // camera and 1 unit up.
        yield return new WaitForSeconds(0.3f);
        RemainPlusMinusHandler remainPMHandler = BMPool.GetItem<RemainPlusMinusHandler>("RemainPlusMinus", null);
        remainPMHandler.transform.SetParent(currentPosition.transform);
        remainPMHandler.transform.localPosition = Vector3.zero + Vector3.back * 50f + Vector3.up * 1f;
        remainPMHandler.SetData(changeCount);
        
        if(onRemainCount != null)
            onRemainCount(remainCount);   
                
        if(onMoveLeft != null)
            onMoveLeft(remainCount);    

        // The shot count is re-checked only after the listeners have been told the new value.
        CheckRemainShooter();
    }
    
    /// <summary>
    /// A selection sort, O(n²), that moves bubbles from the input into a new list in ascending
    /// effectTime. The input ends up empty. Example: 0.2, 0, -0.1 becomes -0.1, 0, 0.2.
    /// </summary>
    private List<BubbleHandler> SortingByEffectTime(List<BubbleHandler> _nextMatchBubbles)
    {
        List<BubbleHandler> bubbles = new List<BubbleHandler>();
        while(_nextMatchBubbles.Count > 0)
        {
            BubbleHandler t = _nextMatchBubbles[0];
            for(int a = 1, a2 = _nextMatchBubbles.Count; a < a2; ++a)
            {
                // The strict > keeps the earliest of any equal times, so ties keep their queue
                // order.
                if(t.effectTime > _nextMatchBubbles[a].effectTime)
                    t = _nextMatchBubbles[a];
            }
            bubbles.Add(t);
            _nextMatchBubbles.Remove(t);
        }
        
        return bubbles;
    }           
    
    /// <summary>
    /// Returns whether the bubble under (x, y) may go on to pop in this pass. No cover returns
    /// true. An undestroyable cover returns false and takes the bubble out of scoring.
    /// </summary>
    private bool MatchCover(BubbleHandler bubble, int x, int y, bool isUsingitem_endless = false)
    {
        BubbleHandler coverBubble = grid.GetCover(x, y);
        if(coverBubble != null)
        {
            // Honey takes the hit. The cover is removed, the bubble is reset to Stay and taken out
            // of scoring, and false is returned, except when an endless-mode item is in use.
            if(coverBubble.bubbleInfo.t == (int)BubbleType.Honey)
            {
                grid.DestroyCover(x, y);
                bubble.state = BubbleState.Stay;
                if(scoreInfo.matchBubbles.Contains(bubble))
                    scoreInfo.matchBubbles.Remove(bubble);
                    
                StartCoroutine(coverBubble.CoAnimationHoney(bubble.effectTime, new Point(x, y), 1, true,(BubbleHandler handler, int _score) =>
                {
                    scoreInfo.score += _score;
                    // The format puts in group separators, so 12345 is shown as 12,345 using the
                    // current culture's separator.
                    scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                    AddScore(0,_score);
                    scoreProgress.SetProgress(scoreInfo);
                    Debug.Assert(handler != null, "HoneyBubble handler == null");
                    if (handler != null)
                        BMPool.Abandon(handler.gameObject);
                })); 
                
                if(isUsingitem_endless)
                    return true;
                
                return false;
            }
            else if(IsDestroyType(coverBubble.bubbleInfo.t))
            {
                // A destroyable cover is removed only when an endless item is in use, the hitter
                // is special, or IsDeleteCover allows it. Either way it returns true, so the
                // bubble under it still pops.
                if(isUsingitem_endless || IsSpecialBubble(bubble.hitBubble.bubbleInfo.t) || IsDeleteCover(coverBubble, bubble))
                {
                    grid.DestroyCover(x, y);
                    
                    StartCoroutine(coverBubble.CoAnimationCoverMatch(bubble.effectTime, new Point(x, y), true,(BubbleHandler handler, int _score) =>
                    {
                        if (scoreInfo.matchBubbles.Contains(handler))
                            scoreInfo.matchBubbles.Remove(handler);
                        scoreInfo.score += _score;
                                    scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                        AddScore(0, _score);
                        scoreProgress.SetProgress(scoreInfo);
                        if(handler != null) 
                            BMPool.Abandon(handler.gameObject);
                    }));
                }
                
                return true;
            }
            else
            {
                // A cover that cannot be destroyed protects the bubble. It is dropped from scoring
                // and does not pop.
                if(scoreInfo.matchBubbles.Contains(bubble))
                    scoreInfo.matchBubbles.Remove(bubble);
                
                return false;
            }
        }
        
        return true;
    }
    
    /// <summary>
    /// Called for every processed bubble, whatever MatchCover returned. Any creator on the cell is
    /// removed, a sound plays, and it is animated from the bubble's effect time.
    /// </summary>
    private void MatchCreator(BubbleHandler bubble, int x, int y)
    {
        BubbleHandler creatorBubble = grid.GetCreator(x, y);
        if(creatorBubble != null)
        {
            grid.DestroyCreator(x, y);
            BMSoundHelper.Play("bubble_insect");
            
            StartCoroutine(creatorBubble.CoAnimationEtc(bubble.effectTime, true,(BubbleHandler handler, int _score) =>
            {
                if (scoreInfo.matchBubbles.Contains(handler))
                    scoreInfo.matchBubbles.Remove(handler);
                scoreInfo.score += _score;
                scoreText.text         = String.Format("{0:#,##0}", scoreInfo.score);
                // Unlike the other callbacks, this one passes 1 as the first argument, so every
                // cleared creator adds one to DropBubbleScore as well as its score.
                AddScore(1, _score);
                scoreProgress.SetProgress(scoreInfo);
                if(handler != null) 
                    BMPool.Abandon(handler.gameObject);
            }));
        }
    }
    /// <summary>
    /// The first argument adds to DropBubbleScore and the second to bubbleScore. Example:
    /// AddScore(1, 50) adds 1 and 50.
    /// </summary>
    private void AddScore(int dropScore, int score)
    {
        bubbleScore     += score;
        DropBubbleScore += dropScore;
    }

    /// <summary>
    /// Does nothing outside endless mode. Type 1 sends the pop score and type 2 sends the drop
    /// score, each with count. Any other type is ignored.
    /// </summary>
    public void SendEndlessScore(int type, int count)
    {
        if(!GameManager._Instance.IsEndlessModel)
            return;
        
        switch (type)
        {
            case 1://PopScore
                gamePlayModule.SendEndlessScore(ScoreType.POP, scoreInfo.popScore,count);
                break;
            case 2://DropScore
                gamePlayModule.SendEndlessScore(ScoreType.DROP, scoreInfo.dropScore, count);
                break;
        }    
    }
    
    /// <summary>
    /// Works through the sorted queue one bubble at a time. Match passes 0 for _soundIndex and the
    /// first statement raises it, so the animations of this pass use 1.
    /// </summary>
    private IEnumerator CoMatch(List<BubbleHandler> _nextMatchBubbles, int _soundIndex, float _offsetTime, List<BubbleHandler> _matchBubbles, bool _isUsingitem_endless = false)
    {_soundIndex++;
        // bubbleScore is reset each time a pass starts. Only callbacks that fire after this point
        // add to it.
        bubbleScore = 0;
        while(_nextMatchBubbles.Count > 0)
        {
            // Always takes the front, which is the earliest effectTime, because the queue is kept
            // sorted.
            BubbleHandler bubble = _nextMatchBubbles[0];
            _nextMatchBubbles.Remove(bubble);
            
            // A bubble reached through overlapping areas is processed only once.
            if(!_matchBubbles.Contains(bubble))
            {
                _matchBubbles.Add(bubble);
                
                int  bubbleX  = bubble.bubbleInfo.x;
                int  bubbleY  = bubble.bubbleInfo.y;
                // MatchCover decides whether the bubble pops, and MatchCreator runs regardless of
                // that outcome.
                bool isMatchy = MatchCover(bubble, bubbleX, bubbleY, _isUsingitem_endless);
                MatchCreator(bubble, bubbleX, bubbleY);

                if(isMatchy)
                {
                    List<BubbleHandler> bubbles = grid.GetNeighborBubbles(bubble);
                    for(int a = 0; a < bubbles.Count; ++a)
                    {
                        BubbleHandler coverBubble = grid.GetCover(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y);
                        // Type 19 covers on the neighbours are removed. Their animation starts 0.1
                        // seconds before this bubble's own effect.
                        if(coverBubble != null && coverBubble.bubbleInfo.t == 19)
                        {
                            grid.DestroyCover(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y);
                            StartCoroutine(coverBubble.CoAnimationLeaves(bubble.effectTime - 0.1f, new Point(bubbles[a].bubbleInfo.x, bubbles[a].bubbleInfo.y), 1, true, (handler, _score) =>
                            {
                                Debug.Assert(handler != null, "CoAnimationLeaves handler == null");
                                if (handler != null)
                                    BMPool.Abandon(handler.gameObject);
                            }));
                        }
                    }
                    
                    // Special bubbles take this path, and during an endless item every bubble
                    // does. The bubble is animated and its own area is added to the queue.
                    if(IsSpecialBubble(bubble.bubbleInfo.t)||(GameManager._Instance.IsEndlessModel&&_isUsingitem_endless))
                    {
                        // A Bomb keeps its grid cell here. Every other bubble on this path is
                        // removed before its animation starts.
                        if(bubble.bubbleInfo.t != (int)BubbleType.Bomb)
                        grid.Destroy(bubbleX, bubbleY, false);
                        
                        StartCoroutine(bubble.CoAnimationSpecialMatch(bubble.effectTime, new Point(bubbleX, bubbleY), true, (handler, _score) =>
                        {
                            if (scoreInfo.matchBubbles.Contains(handler))
                                scoreInfo.matchBubbles.Remove(handler);
                            scoreInfo.score += _score;
                                        scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                            scoreProgress.SetProgress(scoreInfo);
                            AddScore(0,_score);
                            if(handler != null) 
                                BMPool.Abandon(handler.gameObject);
                        }));

                        List<List<BubbleHandler>> attractAreas = new List<List<BubbleHandler>>();
                         // The expansion passes colour -1. An EmptyBomb pushes its area 0.1 later
                         // than itself, so one at -0.1 starts its area at 0.0.
                         attractAreas = (bubble.bubbleInfo.t == (int)BubbleType.EmptyBomb) ?  GetMatchArea(bubble, -1, bubble.effectTime + 0.1f, true, _nextMatchBubbles) : GetMatchArea(bubble, -1, bubble.effectTime, true, _nextMatchBubbles);
                            
                        for(int au = 0, au2 = attractAreas.Count; au < au2; ++au)
                        {
                            for(int bu = 0, bu2 = attractAreas[au].Count; bu < bu2; ++bu)
                            {
                                // Skips the bubble itself and anything already queued or
                                // processed. Newly queued bubbles get this bubble as hitBubble, so
                                // they are treated as hit by a special.
                                if(bubble != attractAreas[au][bu] && !_nextMatchBubbles.Contains(attractAreas[au][bu]) && !_matchBubbles.Contains(attractAreas[au][bu]))
                                {
                                    _nextMatchBubbles.Add(attractAreas[au][bu]);
                                    attractAreas[au][bu].hitBubble = bubble;
                                    
                                    if(!scoreInfo.matchBubbles.Contains(attractAreas[au][bu]))
                                    {
                                        scoreInfo.matchBubbles.Add(attractAreas[au][bu]);
                                        scoreInfo.popScore += attractAreas[au][bu].GetPopScore();
                                        scoreInfo.popComboPositions.Add(attractAreas[au][bu].transform.position);
                                    }
                                }
                            }
                        }
                        
                        // Sorts again so bubbles added with earlier times still come before later
                        // ones. The local list is replaced, and the caller's list is left empty.
                        _nextMatchBubbles = SortingByEffectTime(_nextMatchBubbles);
                    }
                    else
                    {
                        // Bomb versions change the shot count by 2 and plain versions by 1.
                        // Example: 10 shots and a MinusBomb leaves 8.
                        if(bubble.bubbleInfo.t == (int)BubbleType.MinusBomb)
                            remainCount -= 2;
                        else if(bubble.bubbleInfo.t == (int)BubbleType.PlusBomb)
                            remainCount += 2;
                        else if(bubble.bubbleInfo.t == (int)BubbleType.Minus)
                            remainCount -= 1;
                        else if(bubble.bubbleInfo.t == (int)BubbleType.Plus)
                            remainCount += 1;
                        
                        // Bubbles that cannot be destroyed are taken back out of both lists. They
                        // are not scored and not counted in matchCount.
                        if(!IsDestroyType(bubble.bubbleInfo.t))
                        {
                            if(scoreInfo.matchBubbles.Contains(bubble))
                                scoreInfo.matchBubbles.Remove(bubble);
                            _matchBubbles.Remove(bubble);
                        }
                        else
                        {
                            // When true, the shared step at the end removes the cell and plays the
                            // standard match animation. Branches that handle their own removal set
                            // it to false.
                            bool removeSet = true;
                            // Colored only adds its sound, then takes the shared removal step.
                            if(bubble.bubbleInfo.t == (int)BubbleType.Colored)
                            {
                                BMSoundHelper.Play("27_item rainbow paint");
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Paint)
                            {
                                // Paint recolours adjacent Color bubbles that are resting in Stay,
                                // choosing from grid.GetRemainColor(10), timed to the paint
                                // bubble's effect.
                                List<Point>   neighborPoints = Coordinate.GetNeighborPoints(new Point(bubbleX, bubbleY));
                                List<int>     remainColors   = grid.GetRemainColor(10);

                                for(int a = 0; a < neighborPoints.Count; ++a)
                                {
                                    BubbleHandler neighborBubble = grid.Get(neighborPoints[a]);
                                    
                                    if(neighborBubble == null) continue;
                                    if(neighborBubble.bubbleInfo.t != (int)BubbleType.Color) continue;
                                    if(neighborBubble.state != BubbleState.Stay) continue;
                                    
                                
                                    StartCoroutine(neighborBubble.CoChangePaintBubble(bubble.effectTime, remainColors));

                                }
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Beachball)
                            {
                                // The beach ball plays its own animation and clears its own cell.
                                removeSet = false;
                                
                                StartCoroutine(bubble.CoAnimationBeachBall(bubble.effectTime, new Point(bubbleX, bubbleY), 1, true,(BubbleHandler handler, int _score) =>
                                {
                                    if (scoreInfo.matchBubbles.Contains(handler))
                                        scoreInfo.matchBubbles.Remove(handler);
                                    scoreInfo.score += _score;
                                                scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                    AddScore(0, _score);
                                    scoreProgress.SetProgress(scoreInfo);
                                    Debug.Assert(handler != null, "CoAnimationBeachBall handler == null");
                                    if (handler != null)
                                        BMPool.Abandon(handler.gameObject);
                                }));
                                
                                grid.Destroy(bubbleX, bubbleY, false);
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Stone)
                            {
                                removeSet = false;
                                
                                // A stone with c above 0 loses one hit and stays on the grid. Its
                                // pop score is added and shown at once, and it switches to Pinata.
                                // Example: c=2 survives two hits and pops on the third.
                                if(bubble.bubbleInfo.c > 0)
                                {
                                    var _t = bubble.bubbleInfo;
                                    _t.c -= 1;
                                    if (scoreInfo.matchBubbles.Contains(bubble))
                                        scoreInfo.matchBubbles.Remove(bubble);
                                    scoreInfo.score += bubble.GetPopScore();
                                                scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                    AddScore(0, bubble.GetPopScore());
                                    scoreProgress.SetProgress(scoreInfo);
                                    BubbleScoreHandler bs = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", center.transform);
                                    bs.transform.position = bubble.transform.position + Vector3.back * 55f;
                                    bs.SetData(bubble.GetPopScore()+"");
                                    bubble.SetData(_t, BubbleState.Pinata);
                                }
                                else
                                {
                                    StartCoroutine(bubble.CoAnimationPinata(bubble.effectTime, new Point(bubbleX, bubbleY), 1, true,(BubbleHandler handler, int _score) =>
                                    {
                                        if (scoreInfo.matchBubbles.Contains(handler))
                                            scoreInfo.matchBubbles.Remove(handler);
                                        scoreInfo.score += _score;
                                                    scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                        AddScore(0, _score);
                                        scoreProgress.SetProgress(scoreInfo);
                                        Debug.Assert(handler != null, "CoStoneBubble handler == null");
                                        if (handler != null)
                                            BMPool.Abandon(handler.gameObject);
                                    }));
                                    grid.Destroy(bubbleX, bubbleY, false);
                                }
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.ChocolateBlock)
                            {
                                // Same hit counting as the stone. Each surviving hit switches the
                                // block to Wood, and at c=0 it plays the wood animation and is
                                // removed.
                                removeSet = false;

                                if(bubble.bubbleInfo.c > 0)
                                {
                                    var _t = bubble.bubbleInfo;
                                    _t.c -= 1;
                                    if (scoreInfo.matchBubbles.Contains(bubble))
                                        scoreInfo.matchBubbles.Remove(bubble);
                                    scoreInfo.score += bubble.GetPopScore();
                                               scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                    AddScore(0, bubble.GetPopScore());
                                    scoreProgress.SetProgress(scoreInfo);
                                    BubbleScoreHandler b = BMPool.GetItem<BubbleScoreHandler>("BubbleScore", center.transform);
                                    b.transform.position = bubble.transform.position + Vector3.back * 55f;
                                    b.SetData(bubble.GetPopScore()+"");
                                    bubble.SetData(_t, BubbleState.Wood);
                                }
                                else
                                {
                                    StartCoroutine(bubble.CoAnimationWood(bubble.effectTime, new Point(bubbleX, bubbleY), 1, true, (handler, _score) =>
                                    {
                                        if (scoreInfo.matchBubbles.Contains(handler))
                                            scoreInfo.matchBubbles.Remove(handler);
                                        scoreInfo.score += _score;
                                                   scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                        AddScore(0, _score);
                                        scoreProgress.SetProgress(scoreInfo);
                                        Debug.Assert(handler != null, "CoStoneBubble handler == null");
                                        if (handler != null)
                                            BMPool.Abandon(handler.gameObject);
                                    }));
                                    grid.Destroy(bubbleX, bubbleY, false);
                                }
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Cloud)
                            {
                                // Cloud clears its cell before its animation starts.
                                removeSet = false;

                                grid.Destroy(bubbleX, bubbleY, false);
                                StartCoroutine(bubble.CoAnimationCloud(bubble.effectTime, new Point(bubbleX, bubbleY), 1, true, (handler, _score) =>
                                {
                                    if (scoreInfo.matchBubbles.Contains(handler))
                                        scoreInfo.matchBubbles.Remove(handler);
                                    scoreInfo.score += _score;
                                                scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                    AddScore(0, _score);
                                    scoreProgress.SetProgress(scoreInfo);
                                    Debug.Assert(handler != null, "CloudBubble handler == null");
                                    if (handler != null)
                                        BMPool.Abandon(handler.gameObject);
                                }));
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Copy)
                            {
                                // A copy bubble is never scored here. In Match or Stay state it
                                // leaves _matchBubbles and is handed to SetCopyBubble. In any
                                // other state it takes the shared removal step.
                                if(scoreInfo.matchBubbles.Contains(bubble))
                                    scoreInfo.matchBubbles.Remove(bubble);
                                    
                                if(bubble.state == BubbleState.Match || bubble.state == BubbleState.Stay)
                                {
                                    removeSet = false;
                                    
                                    if(_matchBubbles.Contains(bubble))
                                        _matchBubbles.Remove(bubble);

                                    SetCopyBubble(bubble);
                                }
                            }
                            else if(!IsSpecialBubble(bubble.hitBubble.bubbleInfo.t) && bubble.bubbleInfo.t == (int)BubbleType.Color && bubble.bubbleInfo.c > 9)
                            {
                                // A two-colour Color bubble, with c above 9, hit by a non-special
                                // bubble. Unless it is both hit by a rainbow and in Match state,
                                // it stays on the grid in Stay. A rainbow hit in Match state falls
                                // through to the shared removal step instead.
                                if(!IsRainbowBubble(bubble.hitBubble.bubbleInfo.t) || bubble.state != BubbleState.Match)
                                {
                                    bubble.state = BubbleState.Stay;
                                    removeSet = false;

                                    // Only the first hit records a colour. Example: c=23 first hit
                                    // by colour 3 keeps matchedColor 3 for later animations.
                                    if(bubble.matchedColor == -1)
                                        bubble.matchedColor = bubble.hitBubble.bubbleInfo.c;
                                    
                                    CountBubbleChallenge(bubble);
                                    StartCoroutine(bubble.CoAnimationMatch((BubbleType)bubble.hitBubble.bubbleInfo.t, bubble.effectTime, _soundIndex, true, bubble.matchedColor, (handler, _score) =>
                                    {
                                        if (scoreInfo.matchBubbles.Contains(handler))
                                            scoreInfo.matchBubbles.Remove(handler);
                                        scoreInfo.score += _score;
                                                    scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                        AddScore(0, _score);
                                        scoreProgress.SetProgress(scoreInfo);
                                    }));
                                }
                            }
                            else if(bubble.bubbleInfo.t == (int)BubbleType.Frog)
                            {
                                // One value is drawn once, so every affected neighbour in the
                                // second ring gets the same one. Random.Range with ints excludes
                                // the upper bound, giving 0 to Count-1, and returns 0 when the
                                // list is empty.
                                List<Point>   neighbor2Points = Coordinate.GetNeighbor2Points(new Point(bubbleX, bubbleY));
                                List<int>     remainColors   = grid.GetRemainColor(10);
                                int waterballoonColor = Random.Range(0, remainColors.Count);
                                for(int a = 0; a < neighbor2Points.Count; ++a)
                                {
                                    BubbleHandler neighborBubble = grid.Get(neighbor2Points[a]);
                                    
                                    if(neighborBubble == null) continue;
                                    if(neighborBubble.bubbleInfo.t != (int)BubbleType.Color) continue;
                                    if(neighborBubble.state != BubbleState.Stay) continue;
                                
                                    StartCoroutine(neighborBubble.CoChangeWaterballoonBubble(bubble.effectTime, waterballoonColor));

                                }
                            }
                        
                            // The shared removal step. The cell is cleared, a Challenge bubble is
                            // reported to missionCtrl, and the animation uses the hitter's type
                            // and colour.
                            if(removeSet)
                            {
                                grid.Destroy(bubbleX, bubbleY, false);
                                if(bubble.bubbleInfo.t == (int)BubbleType.Challenge)
                                missionCtrl.SetMission(bubble);
                                StartCoroutine(bubble.CoAnimationMatch((BubbleType)bubble.hitBubble.bubbleInfo.t, bubble.effectTime, _soundIndex, true, bubble.hitBubble.bubbleInfo.c, (handler, _score) =>
                                {
                                    if (scoreInfo.matchBubbles.Contains(handler))
                                        scoreInfo.matchBubbles.Remove(handler);
                                    scoreInfo.score += _score;
                                         scoreText.text          = String.Format("{0:#,##0}", scoreInfo.score);
                                    AddScore(0, _score);
                                    scoreProgress.SetProgress(scoreInfo);
                                    Debug.Assert(handler != null, "CoMatch handler == null");
                                    if (handler != null)
                                        BMPool.Abandon(handler.gameObject);
                                }));
                            }
                        }
                    }
                }
            }
        }
        // The only yield in the method. Everything above finishes in the frame StartCoroutine is
        // called, and only the daily challenge check waits one frame.
        yield return null;

        // Endless mode skips the daily challenge bubble.
        if (!GameManager._Instance.IsEndlessModel)
            ShowDailyChallengeBubble();
        
    }

    /// <summary>
    /// A pooled copy of the dropped bubble flies to the bomb gauge for 0.3 seconds while shrinking
    /// to half size. The gauge is then updated. The bomb booster fires only the first time
    /// dropCount reaches boosterDropCount while hasBombBubble is false.
    /// </summary>
    private IEnumerator CoChargeBooster(BubbleHandler handler)
    {
        BubbleHandler createBubble = BMPool.GetItem<BubbleHandler>("Bubble", transform);
        createBubble.SetData(handler.bubbleInfo, BubbleState.Stay);
        // The copy starts 55 units toward the camera so it is drawn in front of the board.
        createBubble.transform.position = handler.transform.position + new Vector3(0f, 0f, -55f);
        createBubble.StartShooterComboTail();
        createBubble.state = BubbleState.Drop;

        Vector3 bombBoosterPosition = bombComboProgress.transform.position + new Vector3(0f, 0f, -20f);
        HOTween.To(createBubble.transform, 0.3f, "position", bombBoosterPosition);
        HOTween.To(createBubble.transform, 0.3f, "localScale", new Vector3(0.5f, 0.5f, 0.5f));
        
        yield return new WaitForSeconds(0.3f);
        bombComboProgress.SetGauge(boosterDropCount, scoreInfo.dropCount);
        // Example: with boosterDropCount 10, the call that sees dropCount 10 sets hasBombBubble.
        // Later calls only refresh the gauge until something else clears the flag.
        if(hasBombBubble == false && scoreInfo.dropCount >= boosterDropCount)
        {
            hasBombBubble = true;
            // onBoosterBomb is raised only while the game is in PLAY, but the arrow and the item
            // reset run in any state.
            if (State == GAMESTATE.PLAY &&onBoosterBomb != null)
            {
                onBoosterBomb();
            }
            bombComboProgress.SetArrow(DataContainer<Data.Root>.Data.userdata.record.isFirstBombBooster);
            if(onItemReset != null)
                onItemReset();
        }
        createBubble.StopTail();
        if(createBubble != null)
            BMPool.Abandon(createBubble.gameObject);    
    }

    /// <summary>
    /// Compares one bubble's colour code with matchColor. A Color bubble with c above 9 holds two
    /// colours, its tens and units digits, so c=23 matches 2 or 3 and c=10 matches 1 or 0. Every
    /// other code must be equal.
    /// </summary>
    public bool IsMatchTarget(BubbleHandler targetBubble, int matchColor)
    {
        Data.Bubble tBubbleInfo = targetBubble.bubbleInfo;
        bool isMatchy = false;
        
        if(tBubbleInfo.t == (int)BubbleType.Color)
        {
            if(tBubbleInfo.c > 9)
            {
                if(tBubbleInfo.c / 10 == matchColor || tBubbleInfo.c % 10 == matchColor)
                    isMatchy = true;
            }
            else
            {
                if(tBubbleInfo.c == matchColor)
                    isMatchy = true;
            }
        }
        else
        {
            if(tBubbleInfo.c == matchColor)
                isMatchy = true;
        }
        
        return isMatchy;
    }
    
    /// <summary>
    /// Searches outward from the shooter, breadth first, through connected uncovered, destroyable,
    /// colour-type bubbles that match the shooter's own colour. The shooter is in the queue from
    /// the start, so returning at a count of three means it plus two linked bubbles.
    /// </summary>
    public bool IsMatchable(BubbleHandler bubble)
    {
        List<BubbleHandler> queue = new List<BubbleHandler>();
        queue.Add(bubble);

        for(int a = 0; a < queue.Count; ++a)
        {
            List<Point> list = Coordinate.GetNeighborPoints(new Point(queue[a].bubbleInfo.x, queue[a].bubbleInfo.y));
            for(int index = 0; index < list.Count; ++index)
            {
                BubbleHandler b = grid.Get(list[index]);
                // queue.Contains is a linear scan, so each neighbour test costs O(n) in the
                // bubbles gathered so far.
                if (b != null && !queue.Contains(b))
                {
                    BubbleHandler coverBubble = grid.GetCover(list[index]);
                    if (coverBubble == null || IsDestroyType(coverBubble.bubbleInfo.t))
                    {
                        // Every candidate is tested against the starting bubble's colour, not
                        // against the bubble it was reached from. A two-colour bubble only passes
                        // on one of its own digits.
                        if (IsColorType(b.bubbleInfo.t) && IsDestroyType(b.bubbleInfo.t) && IsMatchTarget(b, bubble.bubbleInfo.c))
                        {
                            queue.Add(b);

                            if (queue.Count >= 3)
                                return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
