/*
 * Runs the shooter queue and item bubbles during play, and keeps the daily-challenge counters.
 * BallChange rotates up to four queued bubbles (shooter, next, third, fourth) in one 0.3-second
 * HOTween sequence. The Ball* methods load an item shooter through CreateItemShooter, and
 * ItemCancel rebuilds the queued bubbles from their saved bubble data. UseItem decides whether
 * firing an item draws on a combo gauge or spends a wallet item. The daily-challenge methods add
 * to Director.challengeCount, move it into totalChallengeCount and slide a banner in and out with
 * CoDailyChallengeAnimation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Data;
using DataBuilder;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class PuzzleCtrl : MonoBehaviour
{
    public float minX = -5;
    public float maxX = 5;

    public float minY = -5;
    public float maxY = 5;

    public ScoreInfo scoreInfo = new ScoreInfo();

    /// <summary>
    /// Scale factors applied to Coordinate.sizeX for the queue slots: next 0.8, third 0.7 and
    /// fourth 0.6, while the active shooter grows to the full sizeX. With a sizeX of 1, a bubble in
    /// the fourth slot is drawn at 0.6.
    /// </summary>
    float fourthScale = 0.6f;
    float thirdScale = 0.7f;
    float nextScale = 0.8f;

    int boosterDropCount = 20;
    int boosterComboCount = 7;

    Vector3 shooterDirection = Vector3.zero;
    List<Vector3> movePaths = new List<Vector3>();

    List<int> bounceSound = new List<int>();

    List<int> colorList = new List<int>();

    ParkingStateInfo parkingStateInfo = new ParkingStateInfo();
    List<BubbleHandler> clearBubbles = new List<BubbleHandler>();

    List<GuideArea> guideAreas = new List<GuideArea>();

    Dictionary<IEnumerator, BubbleHandler> dropCoroutines = new Dictionary<IEnumerator, BubbleHandler>();
    Dictionary<IEnumerator, BubbleHandler> clearCoroutines = new Dictionary<IEnumerator, BubbleHandler>();

    int calculateColorLineCount = 9;

    bool isLine = true;
    bool isCD = true;

    /// <summary>
    /// Six guide-ball sprite names, one for each colour, in a fixed order.
    /// </summary>
    string[] normalSpriteNames = { "obj_guideball_red", "obj_guideball_green", "obj_guideball_blue", "obj_guideball_yellow", "obj_guideball_purple", "obj_guideball_orange" };

    public IdlePump idlePump = new IdlePump();
    public MatchPump matchPump = new MatchPump();
    public CreatePump createPump = new CreatePump();
    public CloudPump cloudPump = new CloudPump();
    public EndPump endPump = new EndPump();
    public ClearPump clearPump = new ClearPump();
    public FailPump failPump = new FailPump();

    /// <summary>
    /// Swaps the current shooter with the next one. Each guard returns without any effect: no item
    /// shooter may be loaded, the game must be in PLAY, the shooter must be idle, no swap may
    /// already be running, and an active next bubble must exist.
    /// </summary>
    public void BallChange()
    {
        if (itemShooter != null)
        {
            return;
        }

        if (State != GAMESTATE.PLAY)
        {
            return;
        }
        if (shooterState != ShooterState.Stay)
        {
            return;
        }

        if (ballChangeState != BallChangeState.None)
        {
            return;
        }

        if (nextShooter == null || nextShooter.gameObject.activeSelf == false)
        {
            return;
        }

        BMSoundHelper.Play("bubble_switch");

        // ballChangeState stays Change until the sequence's OnComplete runs, so a second tap
        // during the 0.3-second tween is refused by the guard above.
        ballChangeState = BallChangeState.Change;
        // The old shooter is kept here because shooter is reassigned before the tweens are built.
        // It ends in the fourth slot, or in the next slot when no third or fourth bubble is
        // active.
        BubbleHandler currentBubble = shooter;
        // On completion the shooter and next bubble are snapped to their slot anchors, so they end
        // exactly on the anchors after the curved path. The swap lock is then released.
        Sequence moveSequence = new Sequence(new SequenceParms().OnComplete(delegate
        {
            shooter.transform.position = currentPosition.transform.position;
            nextShooter.transform.position = nextPosition.transform.position;

            ballChangeState = BallChangeState.None;
        }));

        shooter = nextShooter;
        // Each move is a three-point Catmull-Rom path: the start slot, a midpoint pushed sideways
        // and up or down, and the end slot, so the bubble travels on an arc. For example, from
        // next at (1,0) to current at (0,0), the middle point is (0.5,0)+(0.2,0.2) = (0.7,0.2).
        Vector3[] moveTrack = new Vector3[3];
        moveTrack[0] = nextPosition.transform.position;
        moveTrack[2] = currentPosition.transform.position;
        // The end point keeps the shooter's own z, so the tween doesn't change its depth.
        moveTrack[2].z = shooter.transform.position.z;
        moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.right * 0.2f) + (Vector3.up * 0.2f);
        // Every tween is inserted at time 0, so all the bubbles move and rescale together over the
        // same 0.3 seconds.
        moveSequence.Insert(0, HOTween.To(shooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
        moveSequence.Insert(0, HOTween.To(shooter.gameObject.transform, 0.3f, "localScale", Vector3.one * Coordinate.sizeX));

        // With a third bubble active the queue rotates fully: third goes to next, fourth goes to
        // third, and the old shooter goes to fourth.
        if (thirdShooter != null && thirdShooter.gameObject.activeSelf)
        {
            nextShooter = thirdShooter;
            moveTrack = new Vector3[3];
            moveTrack[0] = thirdPosition.transform.position;
            moveTrack[2] = nextPosition.transform.position;
            moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.right * 0.05f) + (Vector3.down * 0.05f);
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, "localScale", Vector3.one * Coordinate.sizeX * nextScale));

            thirdShooter = fourthShooter;
            moveTrack = new Vector3[3];
            moveTrack[0] = fourthPosition.transform.position;
            moveTrack[2] = thirdPosition.transform.position;
            moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.left * 0.05f) + (Vector3.down * 0.05f);
            moveSequence.Insert(0, HOTween.To(thirdShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(thirdShooter.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX * thirdScale)));

            fourthShooter = currentBubble;
            moveTrack = new Vector3[3];
            moveTrack[0] = currentPosition.transform.position;
            moveTrack[2] = fourthPosition.transform.position;
            moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.left * 0.2f) + (Vector3.up * 0.2f);
            moveSequence.Insert(0, HOTween.To(fourthShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(fourthShooter.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX * fourthScale)));
        }
        else if (fourthShooter != null && fourthShooter.gameObject.activeSelf)
        {
            nextShooter = fourthShooter;
            moveTrack = new Vector3[3];
            moveTrack[0] = fourthPosition.transform.position;
            moveTrack[2] = nextPosition.transform.position;
            moveTrack[1] = thirdPosition.transform.position;
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX * nextScale)));

            fourthShooter = currentBubble;
            moveTrack = new Vector3[3];
            moveTrack[0] = currentPosition.transform.position;
            moveTrack[2] = fourthPosition.transform.position;
            moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.left * 0.2f) + (Vector3.up * 0.2f);
            moveSequence.Insert(0, HOTween.To(fourthShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(fourthShooter.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX * fourthScale)));
        }
        else
        {
            nextShooter = currentBubble;
            moveTrack = new Vector3[3];
            moveTrack[0] = currentPosition.transform.position;
            moveTrack[2] = nextPosition.transform.position;
            moveTrack[1] = (moveTrack[0] + moveTrack[2]) * 0.5f + (Vector3.left * 0.2f) + (Vector3.down * 0.2f);
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(moveTrack, PathType.CatmullRom))));
            moveSequence.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX * nextScale)));
        }

        moveSequence.Play();

        // Only the shooter shows its ready effect, and each waiting bubble has its effect hidden.
        SetReadyEffect(shooter, true);
        SetReadyEffect(nextShooter, false);

        if (thirdShooter != null && thirdShooter.gameObject.activeSelf)
        {
            SetReadyEffect(thirdShooter, false);
        }

        if (fourthShooter != null && fourthShooter.gameObject.activeSelf)
        {
            SetReadyEffect(fourthShooter, false);
        }

        // Notifies any onItemReset subscriber as soon as the swap has started, not when it
        // finishes.
        if (onItemReset != null)
        {
            onItemReset();
        }
    }

    /// <summary>
    /// Turns the ready visual of special bubbles on or off. Item and bomb bubbles toggle their etc
    /// object, and rocket bubbles toggle their animator's object. Any other type is left alone.
    /// </summary>
    void SetReadyEffect(BubbleHandler bubble, bool isActive)
    {
        if (IsItemBubble(bubble.bubbleInfo.t))
        {
            bubble.etc.SetActive(isActive);
        }
        else if (IsBombBubble(bubble.bubbleInfo.t))
        {
            bubble.etc.SetActive(isActive);
        }
        else if (IsRocketBubble(bubble.bubbleInfo.t))
        {
            bubble.animator.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Backs out of an item shot. The item bubble goes back to the pool, and each queued slot is
    /// reactivated, refilled from its saved bubble data and animated back in at its slot scale.
    /// </summary>
    public void ItemCancel()
    {
        if (ballChangeState != BallChangeState.None)
        {
            return;
        }

        // Swaps stay locked until the main shooter's appear animation calls back. The other slots'
        // animations don't hold the lock.
        ballChangeState = BallChangeState.Change;
        if (itemShooter != null)
        {
            BMPool.Abandon(itemShooter.gameObject);
            itemShooter = null;
        }

        if (shooter != null)
        {
            shooter.gameObject.SetActive(true);
            shooter.SetData(shooterBubble, BubbleState.Stay);
            StartCoroutine(shooter.CoAppearBubble(delegate
            {
                ballChangeState = BallChangeState.None;
            }));
        }

        if (nextShooter != null)
        {
            nextShooter.gameObject.SetActive(true);
            nextShooter.SetData(nextShooterBubble, BubbleState.Stay);
            StartCoroutine(nextShooter.CoAppearBubble(null, nextScale));
        }

        if (thirdShooter != null)
        {
            thirdShooter.gameObject.SetActive(true);
            thirdShooter.SetData(thirdShooterBubble, BubbleState.Stay);
            StartCoroutine(thirdShooter.CoAppearBubble(null, thirdScale));
        }

        if (fourthShooter != null)
        {
            fourthShooter.gameObject.SetActive(true);
            fourthShooter.SetData(fourthShooterBubble, BubbleState.Stay);
            StartCoroutine(fourthShooter.CoAppearBubble(null, fourthScale));
        }

        btnCancel.SetActive(false);
        itemForm.SetActive(true);

        SetReadyEffect(shooter, true);

        if (nextShooter != null && nextShooter.gameObject.activeSelf)
        {
            SetReadyEffect(nextShooter, false);
        }

        if (thirdShooter != null && thirdShooter.gameObject.activeSelf)
        {
            SetReadyEffect(thirdShooter, false);
        }

        if (fourthShooter != null && fourthShooter.gameObject.activeSelf)
        {
            SetReadyEffect(fourthShooter, false);
        }

        CheckRemainShooter();
    }

    /// <summary>
    /// Settles the cost of the item about to be fired. It returns true for each of the four item
    /// types, and false when no item is loaded (CurrentItemType gives 0) or the type is not one of
    /// them.
    /// </summary>
    bool UseItem()
    {
        if (CurrentItemType() == (int)BubbleType.Bomb)
        {
            // When hasBombBubble is set, the bomb comes from the combo gauge, which is reset
            // together with scoreInfo.dropCount. Otherwise one bomb is spent from the wallet and
            // saved.
            if (hasBombBubble)
            {
                scoreInfo.dropCount = 0;
                bombComboProgress.InitGauge();
                return true;

            }
            else
            {
                PriveLio.Wallet.Use("bomb", 1, null);
                PriveLio.Wallet.Save();
                return true;
            }
        }
        else if (CurrentItemType() == (int)BubbleType.Lightning)
        {
            // On level 18 lightning is fired without spending one. On every other level one is
            // taken from the wallet.
            if (currentLevel.levelNumber != 18)
            {
                PriveLio.Wallet.Use("lightning", 1, null);
                PriveLio.Wallet.Save();
            }
            return true;
        }
        else if (CurrentItemType() == (int)BubbleType.Rainbow)
        {
            // The level just before Director.unlockRainbowItem doesn't spend a rainbow. For
            // example, with an unlockRainbowItem of 20, level 19 is free.
            if (currentLevel.levelNumber != Director.unlockRainbowItem - 1)
            {
                PriveLio.Wallet.Use("rainbow", 1, null);
                PriveLio.Wallet.Save();
            }
            return true;
        }
        else if (CurrentItemType() == (int)BubbleType.Rocket)
        {
            // As with the bomb, a rocket comes from the rocket gauge when hasRocketBubble is set,
            // and otherwise from the wallet.
            if (hasRocketBubble)
            {
                rocketComboProgress.InitGauge();
                return true;
            }
            else
            {
                PriveLio.Wallet.Use("rocket", 1, null);
                PriveLio.Wallet.Save();
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Loads a bomb as the item shooter. shooterState is None while CreateItemShooter runs and Stay
    /// again afterwards, so other shooter actions are refused during the build. isActiveCancle is
    /// passed straight through.
    /// </summary>
    public void BallBomb(bool isActiveCancle = true)
    {
        if (shooterState != ShooterState.Stay)
        {
            return;
        }

        shooterState = ShooterState.None;

        Data.Bubble bubble = new Data.Bubble();
        bubble.t = (int)BubbleType.Bomb;

        CreateItemShooter(bubble, isActiveCancle);
        shooterState = ShooterState.Stay;
    }

    /// <summary>
    /// Same pattern as BallBomb, but with a rocket bubble.
    /// </summary>
    public void BallRocket(bool isActiveCancle = true)
    {
        if (shooterState != ShooterState.Stay)
        {
            return;
        }

        shooterState = ShooterState.None;

        Data.Bubble bubble = new Data.Bubble();
        bubble.t = (int)BubbleType.Rocket;

        CreateItemShooter(bubble, isActiveCancle);
        shooterState = ShooterState.Stay;
    }

    /// <summary>
    /// Same pattern as BallBomb, but with a lightning bubble.
    /// </summary>
    public void BallLightning(bool isActiveCancle = true)
    {
        if (shooterState != ShooterState.Stay)
        {
            return;
        }

        shooterState = ShooterState.None;

        Data.Bubble bubble = new Data.Bubble();
        bubble.t = (int)BubbleType.Lightning;

        CreateItemShooter(bubble, isActiveCancle);
        shooterState = ShooterState.Stay;
    }

    /// <summary>
    /// Same pattern as BallBomb, but with a rainbow bubble.
    /// </summary>
    public void BallRainbow(bool isActiveCancle = true)
    {
        if (shooterState != ShooterState.Stay)
        {
            return;
        }

        shooterState = ShooterState.None;

        Data.Bubble bubble = new Data.Bubble();
        bubble.t = (int)BubbleType.Rainbow;

        CreateItemShooter(bubble, isActiveCancle);
        shooterState = ShooterState.Stay;
    }

    /// <summary>
    /// Returns the loaded item's bubble type, or 0 when no item shooter exists. UseItem treats 0 as
    /// having no item.
    /// </summary>
    public int CurrentItemType()
    {
        if (itemShooter == null)
        {
            return 0;
        }

        return itemShooter.bubbleInfo.t;
    }

    /// <summary>
    /// Hides the aim direction and the guide areas. Only directions[0] is checked to decide whether
    /// aiming is currently shown.
    /// </summary>
    public void SetAimDisable()
    {
        if (directions[0].activeSelf)
        {
            DirectionActive(false);
            GuideAreaActive(false);
        }
    }

    /// <summary>
    /// Clears the bubble, cover and creator at cell (x, y) from the grid. It then plays a match
    /// animation on each removed object and returns each one to the pool when its animation calls
    /// back. The references are read before the grid entries are destroyed, and the animations run
    /// on those saved references.
    /// </summary>
    public void DestroyByWall(int x, int y)
    {
        BubbleHandler handler = grid.Get(x, y);
        BubbleHandler cover = grid.GetCover(x, y);
        BubbleHandler creator = grid.GetCreator(x, y);

        grid.Destroy(x, y, false);
        grid.DestroyCover(x, y);
        grid.DestroyCreator(x, y);
        if (handler != null)
        {
            // c % 10 keeps the last decimal digit of the colour value, so 13 gives 3.
            StartCoroutine(handler.CoAnimationMatch(BubbleType.Normal, 0f, 0, false, handler.bubbleInfo.c % 10, delegate (BubbleHandler h, int _score)
            {
                if (h != null)
                {
                    BMPool.Abandon(h.gameObject);
                }
            }));
        }
        if (cover != null)
        {
            // The cover and creator reuse the handler's colour when a bubble is at the same cell,
            // and otherwise use their own.
            StartCoroutine(cover.CoAnimationMatch(BubbleType.Normal, 0f, 0, false, (handler != null ? handler.bubbleInfo.c : cover.bubbleInfo.c) % 10, delegate (BubbleHandler h, int _score)
            {
                if (h != null)
                {
                    BMPool.Abandon(h.gameObject);
                }
            }));
        }
        if (creator != null)
        {
            StartCoroutine(creator.CoAnimationMatch(BubbleType.Normal, 0f, 0, false, (handler != null ? handler.bubbleInfo.c : creator.bubbleInfo.c) % 10, delegate (BubbleHandler h, int _score)
            {
                if (h != null)
                {
                    BMPool.Abandon(h.gameObject);
                }
            }));
        }
    }

    /// <summary>
    /// Moves the count gathered from popped bubbles (see CountBubbleChallenge) into the total and
    /// shows the banner. This happens only in bubble missions, while the challenge is running and
    /// unrewarded, when the count is nonzero and the level record is not yet cleared.
    /// </summary>
    void ShowDailyChallengeBubble()
    {
        if (Director.IsBubbleMission())
        {
            if (Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward())
            {
                if (Director.challengeCount == 0)
                {
                    return;
                }

                if (currentLevel.record.isClear)
                {
                    return;
                }

                dailyChallengeCount.text = string.Format("+{0}", Director.challengeCount);
                Director.totalChallengeCount += Director.challengeCount;
                // Zeroing challengeCount after adding it keeps the same pops from being counted
                // into the total twice.
                Director.challengeCount = 0;

                // Restarting by name stops a banner that is already sliding, so two slides don't
                // overlap. StopCoroutine with a string only stops coroutines that were started by
                // name, as this one is.
                StopCoroutine("CoDailyChallengeAnimation");
                StartCoroutine("CoDailyChallengeAnimation");
            }
        }
    }

    /// <summary>
    /// On Thursdays this sets the challenge count to count, rather than adding to it, and moves it
    /// into the total like the other methods do. A count of 0 shows nothing.
    /// </summary>
    void ShowDailyChallengeMove(int count)
    {
        if (Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward())
        {
            if (currentLevel.record.isClear)
            {
                return;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
            {
                if (count == 0)
                {
                    return;
                }

                Director.challengeCount = count;
                dailyChallengeCount.text = string.Format("+{0}", Director.challengeCount);
                Director.totalChallengeCount += Director.challengeCount;
                Director.challengeCount = 0;

                StopCoroutine("CoDailyChallengeAnimation");
                StartCoroutine("CoDailyChallengeAnimation");
            }
        }
    }

    /// <summary>
    /// On Tuesdays each call adds one to the total. The banner is skipped once state is FINAL, but
    /// the point is still added.
    /// </summary>
    void ShowDailyChallengeStar()
    {
        if (Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward())
        {
            if (currentLevel.record.isClear)
            {
                return;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Tuesday)
            {
                Director.challengeCount++;
                dailyChallengeCount.text = string.Format("+{0}", Director.challengeCount);
                Director.totalChallengeCount += Director.challengeCount;
                Director.challengeCount = 0;

                if (state != GAMESTATE.FINAL)
                {
                    StopCoroutine("CoDailyChallengeAnimation");
                    StartCoroutine("CoDailyChallengeAnimation");
                }
            }
        }
    }

    /// <summary>
    /// On Saturdays this adds one to the total and plays the banner.
    /// </summary>
    void ShowDailyChallengeClear()
    {
        if (Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward())
        {
            if (currentLevel.record.isClear)
            {
                return;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Saturday)
            {
                Director.challengeCount++;
                dailyChallengeCount.text = string.Format("+{0}", Director.challengeCount);
                Director.totalChallengeCount += Director.challengeCount;
                Director.challengeCount = 0;

                StopCoroutine("CoDailyChallengeAnimation");
                StartCoroutine("CoDailyChallengeAnimation");
            }
        }
    }

    /// <summary>
    /// Places the banner at a fixed start, slides it 10 units left over 0.5 s, then slides it back.
    /// The second tween starts 0.8 s in, 0.3 s after the first ends, from wherever the banner is at
    /// that moment. For example, x goes from 13.88 to 3.88 and back to 13.88.
    /// </summary>
    IEnumerator CoDailyChallengeAnimation()
    {
        dailyChallenge.transform.localPosition = new Vector3(13.88f, -2.5f, -2);
        HOTween.To(dailyChallenge.transform, 0.5f, "localPosition", dailyChallenge.transform.localPosition + new Vector3(-10, 0, 0));

        yield return new WaitForSeconds(0.8f);

        HOTween.To(dailyChallenge.transform, 0.5f, "localPosition", dailyChallenge.transform.localPosition + new Vector3(10, 0, 0));

        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Counts one popped bubble toward the day's colour challenge: green on Sunday, red on Monday,
    /// blue on Wednesday and yellow on Friday. Other days and colours add nothing. Being static, it
    /// only changes Director.challengeCount, which ShowDailyChallengeBubble reads.
    /// </summary>
    public static void CountBubbleChallenge(BubbleHandler popBubbles)
    {
        if (Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward())
        {
            DayOfWeek week = DateTime.Today.DayOfWeek;
            switch (week)
            {
                case DayOfWeek.Sunday:
                    if (popBubbles.bubbleInfo.c == (int)BubbleColor.Green)
                    {
                        Director.challengeCount++;
                    }
                    break;
                case DayOfWeek.Monday:
                    if (popBubbles.bubbleInfo.c == (int)BubbleColor.Red)
                    {
                        Director.challengeCount++;
                    }
                    break;
                case DayOfWeek.Wednesday:
                    if (popBubbles.bubbleInfo.c == (int)BubbleColor.Blue)
                    {
                        Director.challengeCount++;
                    }
                    break;
                case DayOfWeek.Friday:
                    if (popBubbles.bubbleInfo.c == (int)BubbleColor.Yellow)
                    {
                        Director.challengeCount++;
                    }
                    break;
            }
        }
    }
	
	/// <summary>
	/// Unregisters the five endless-mode message handlers from the MessageCenter singleton, so no
	/// further messages reach this destroyed controller. It then releases the wallet.
	/// </summary>
	public void OnDestroy()
	{
		Singleton<MessageCenter>.Instance.RemoveListener("GAME_USE_ITEM", EndlessUseItem);
        Singleton<MessageCenter>.Instance.RemoveListener("GAME_BUBBLE_FIRE", EndlessFire);
        Singleton<MessageCenter>.Instance.RemoveListener("GAME_EVE_MODE_INFO", InitEndlessInfo);
        Singleton<MessageCenter>.Instance.RemoveListener("GAME_USE_ITEM_ACK", EndlessUseItemACK);
        Singleton<MessageCenter>.Instance.RemoveListener("GAME_EVER_MODE_REFRESH", EverModeRefresh);
		PriveLio.Wallet.Realease();
	}
}
