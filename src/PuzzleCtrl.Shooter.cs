/*
 * Handles the shooter queue and firing in the bubble puzzle. The queue has up to four slots:
 * shooter (current), nextShooter, thirdShooter and fourthShooter, with itemShooter as a temporary
 * override for items. CreateNextShooter refills the next slot by promoting a queued ball or
 * pooling a new one. CheckRemainShooter recolours queued balls whose colour no longer appears on
 * the grid. CoCreateComboShooter pushes the queue back so a rocket or bomb can take the current
 * slot. MouseTouch aims on hold and fires on release. Shoot and CoShoot then move the ball along
 * movePaths and park it in the grid, and the combo methods update the gauges from scoreInfo.
 */
using PriveLio.Popup;
using BubbleCore;
using CalfCore;
using CalfCore.GameCenterCore;
using Data;
using Facebook.Unity;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Optional;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PuzzleCtrl : MonoBehaviour
{
    /// <summary>
    /// 다음 ball 생성
    /// </summary>
    private void CreateNextShooter(bool startGame, List<int> colors)
    {
        // Refill order: the third slot is promoted first, then the fourth, and only when both are
        // empty or inactive is a new bubble made. Each promotion animates the ball into the next
        // slot and clears the slot it came from, so the same handler is never held by two slots.
        if (thirdShooter != null && thirdShooter.gameObject.activeSelf) // 3번째 ball이 있다면
        {
            nextShooter = thirdShooter;

            Debug.Log(string.Format("thirdShooter -> nextShooter = {0}", (BubbleColor)nextShooter.bubbleInfo.c));

            // The curved path may not land exactly on the target, so the OnComplete callback snaps
            // the ball onto nextPosition.
            Sequence seq2 = new Sequence(new SequenceParms().OnComplete(delegate
            {
                nextShooter.transform.position = nextPosition.transform.position;
            }));
            Vector3 start2 = thirdPosition.transform.position;
            Vector3 end2 = nextPosition.transform.position;
            // The control point is the midpoint nudged by (0.05, -0.05), which bends the 0.3 s
            // curve slightly instead of moving in a straight line.
            Vector3 pointStart2 = (start2 + end2) * 0.5f + new Vector3(0.05f, -0.05f, 0.0f);
            Vector3[] path2 = new Vector3[]
            {
                start2,
                pointStart2,
                end2
            };
            // Both tweens are inserted at time 0, so the move and the shrink to nextScale run
            // together.
            seq2.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(path2, PathType.Curved))));

            seq2.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, "localScale", Vector3.one * Coordinate.sizeX * nextScale));
            seq2.Play();
            SetReadyEffect(nextShooter, false);
            if (thirdShooter != null)
            {
                thirdShooter = null;
            }
        }
        else if (fourthShooter != null && fourthShooter.gameObject.activeSelf) // 4번째 ball이 있다면
        {
            nextShooter = fourthShooter;

            Debug.Log(string.Format("fourthShooter -> nextShooter = {0}", (BubbleColor)nextShooter.bubbleInfo.c));

            Sequence seq2 = new Sequence(new SequenceParms().OnComplete(delegate
            {
                nextShooter.transform.position = nextPosition.transform.position;
            }));
            Vector3 start2 = fourthPosition.transform.position;
            Vector3 end2 = nextPosition.transform.position;
            // This path uses the third slot's position as its middle point, so a ball from the
            // fourth slot arcs through the third slot on its way to the next slot.
            Vector3 pointStart2 = thirdPosition.transform.position;
            Vector3[] path2 = new Vector3[]
            {
                start2,
                pointStart2,
                end2
            };
            seq2.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, new TweenParms().Prop("position", new PlugVector3Path(path2, PathType.Curved))));

            seq2.Insert(0, HOTween.To(nextShooter.gameObject.transform, 0.3f, "localScale", Vector3.one * Coordinate.sizeX * nextScale));
            seq2.Play();
            SetReadyEffect(nextShooter, false);
            if (fourthShooter != null)
            {
                fourthShooter = null;
            }
        }
        else
        {
            // 다음 ball이 있다면 계산 안함
            if (startGame && nextShooter != null && nextShooter.gameObject.activeSelf)
                return;

            // At game start an existing active next ball is kept, so this code only runs when the
            // slot really needs a new bubble.
            Bubble newBubble = new Bubble();
            // Scripted start colours are used first, in order, with shooterBubbleCreateCount as
            // the index. For example, with three start colours the first three bubbles made here
            // use them, and the fourth is random. Scripted colours are not added to colorList.
            if (currentLevel.boardCondition.startColor != null &&
                shooterBubbleCreateCount < currentLevel.boardCondition.startColor.Length)
            {
                newBubble.c = currentLevel.boardCondition.startColor[shooterBubbleCreateCount++];
            }
            else
            {
                newBubble.c = colors[UnityEngine.Random.Range(0, colors.Count)];
                // colorList only ever keeps the two most recent random colours. After colours A, B
                // and C are added, A is removed and the list is [B, C].
                colorList.Add(newBubble.c);
                if (colorList.Count > 2)
                {
                    colorList.RemoveAt(0);
                }
            }

            nextShooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
            nextShooter.transform.position = nextPosition.transform.position;
            // At game start the ball appears at full next-slot size at once. During play it grows
            // from zero scale with 0.15 s tweens.
            if (startGame)
            {
                nextShooter.transform.localScale = Vector3.one * Coordinate.sizeX * nextScale;
            }
            else
            {
                nextShooter.transform.localScale = Vector3.zero;

                HOTween.To(nextShooter.gameObject.transform, 0.15f, new TweenParms().Prop("localScale", Vector3.one * Coordinate.sizeX));
                HOTween.To(nextShooter.gameObject.transform, 0.15f, "localScale", Vector3.one * Coordinate.sizeX * nextScale);
            }

            nextShooter.gameObject.name = "shooter";
            nextShooter.objname = "shooter";
            nextShooter.SetData(newBubble, BubbleState.Stay);
            // With one ball or fewer left, nothing can follow the current shooter, so the next
            // ball is made but kept hidden.
            if (remainCount <= 1)
                nextShooter.gameObject.SetActive(false);
            else
                nextShooter.gameObject.SetActive(true);

            Debug.Log(string.Format("create nextShooter = {0}", (BubbleColor)nextShooter.bubbleInfo.c));

            SetReadyEffect(nextShooter, false);
        }
    }

    /// <summary>
    /// 슈터가 그리드에 없는 경우 그리드에 있는 것에서 하나를 뽑아서 채움
    /// </summary>
    private void CheckRemainShooter()
    {
        // Does nothing once the grid has no balls left.
        if (grid.GetRemainCount() <= 0)
            return;

        // remainColors are the colours still on the grid within calculateColorLineCount lines.
        // addBalls are the colours at the edge, which the new colour is drawn from. If the grid
        // reports no colours, every colour of the level counts as remaining. If there are no edge
        // colours, the draw falls back to remainColors.
        var remainColors = grid.GetRemainColor(calculateColorLineCount);
        var addBalls = grid.GetEdgeColors(calculateColorLineCount, false);
        if (remainColors.Count <= 0)
        {
            for (int i = 0; i < currentLevel.boardCondition.color.Length; i++)
                remainColors.Add(currentLevel.boardCondition.color[i]);
        }

        if (addBalls.Count == 0) {
            addBalls = remainColors;
        }

        // Only Normal balls are recoloured, so special balls keep their type. For example, if the
        // grid holds only red and blue and the shooter is green, the shooter gets a random colour
        // from addBalls.
        if (shooter.bubbleInfo.t == (int)BubbleType.Normal &&
            remainColors.FindIndex(c => c == shooter.bubbleInfo.c) < 0)
        {
            Bubble newShooter = new Bubble();
            newShooter.c = addBalls[UnityEngine.Random.Range(0, addBalls.Count)];
            colorList.Add(newShooter.c);
            if (colorList.Count > 2)
            {
                colorList.RemoveAt(0);
            }
            shooter.SetData(newShooter, BubbleState.Stay);
            Debug.Log(string.Format("shooter = {0}", (BubbleColor)shooter.bubbleInfo.c));
        }

        // The same check is repeated for each queued slot. Each slot draws its colour on its own,
        // so two slots can end up with the same colour.
        if (nextShooter != null &&
            nextShooter.bubbleInfo.t == (int)BubbleType.Normal &&
            remainColors.FindIndex(c => c == nextShooter.bubbleInfo.c) < 0)
        {
            Bubble newShooter = new Bubble();
            newShooter.c = addBalls[UnityEngine.Random.Range(0, addBalls.Count)];
            colorList.Add(newShooter.c);
            if (colorList.Count > 2)
            {
                colorList.RemoveAt(0);
            }
            nextShooter.SetData(newShooter, BubbleState.Stay);
            Debug.Log(string.Format("nextShooter = {0}", (BubbleColor)nextShooter.bubbleInfo.c));
        }

        if (thirdShooter != null &&
            thirdShooter.bubbleInfo.t == (int)BubbleType.Normal &&
            remainColors.FindIndex(c => c == thirdShooter.bubbleInfo.c) < 0)
        {
            Bubble newShooter = new Bubble();
            newShooter.c = addBalls[UnityEngine.Random.Range(0, addBalls.Count)];
            colorList.Add(newShooter.c);
            if (colorList.Count > 2)
            {
                colorList.RemoveAt(0);
            }
            thirdShooter.SetData(newShooter, BubbleState.Stay);
            Debug.Log(string.Format("thirdShooter = {0}", (BubbleColor)thirdShooter.bubbleInfo.c));
        }

        if (fourthShooter != null &&
            fourthShooter.bubbleInfo.t == (int)BubbleType.Normal &&
            remainColors.FindIndex(c => c == fourthShooter.bubbleInfo.c) < 0)
        {
            Bubble newShooter = new Bubble();
            newShooter.c = addBalls[UnityEngine.Random.Range(0, addBalls.Count)];
            colorList.Add(newShooter.c);
            if (colorList.Count > 2)
            {
                colorList.RemoveAt(0);
            }
            fourthShooter.SetData(newShooter, BubbleState.Stay);
            Debug.Log(string.Format("fourthShooter = {0}", (BubbleColor)fourthShooter.bubbleInfo.c));
        }
    }

    /// <summary>
    /// Swaps in an item ball. ballChangeState works as a lock: a second call is ignored while a
    /// change is running. The lock is released only when the item ball's appear animation finishes.
    /// </summary>
    private void CreateItemShooter(Bubble initShooter, bool isActiveCancle)
    {
        if (ballChangeState != BallChangeState.None)
            return;

        ballChangeState = BallChangeState.Change;

        // itemShooter is pooled once and then reused for later items.
        if (itemShooter == null)
        {
            itemShooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
            itemShooter.transform.localScale = Vector3.one * Coordinate.sizeX;
            itemShooter.gameObject.name = "shooter";
            itemShooter.objname = "shooter";
        }

        itemShooter.SetData(initShooter, BubbleState.Stay);
        // The item ball sits at the current shooter's position, one unit closer on z, so it is
        // drawn in front.
        itemShooter.transform.position = currentPosition.transform.position + new Vector3(0, 0, -1);
        StartCoroutine(itemShooter.CoAppearBubble(() =>
        {
            ballChangeState = BallChangeState.None;
        }));

        // For each slot, an inactive ball just drops its reference. An active ball has its
        // bubbleInfo saved in the matching *Bubble field before it fades out and is deactivated.
        if (shooter != null)
        {
            if (!shooter.gameObject.activeSelf)
            {
                shooter = null;
            }
            else
            {
                shooterBubble = shooter.bubbleInfo;
                StartCoroutine(shooter.CoDisappearBubble(() =>
                {
                    shooter.gameObject.SetActive(false);
                }));
            }
        }
        if (nextShooter != null)
        {
            if (!nextShooter.gameObject.activeSelf)
            {
                nextShooter = null;
            }
            else
            {
                nextShooterBubble = nextShooter.bubbleInfo;
                StartCoroutine(nextShooter.CoDisappearBubble(() =>
                {
                    nextShooter.gameObject.SetActive(false);
                }));
            }
        }
        if (thirdShooter != null)
        {
            if (!thirdShooter.gameObject.activeSelf)
            {
                thirdShooter = null;
            }
            else
            {
                thirdShooterBubble = thirdShooter.bubbleInfo;
                StartCoroutine(thirdShooter.CoDisappearBubble(() =>
                {
                    thirdShooter.gameObject.SetActive(false);
                }));
            }
        }
        if (fourthShooter != null)
        {
            if (!fourthShooter.gameObject.activeSelf)
            {
                fourthShooter = null;
            }
            else
            {
                fourthShooterBubble = fourthShooter.bubbleInfo;
                StartCoroutine(fourthShooter.CoDisappearBubble(() =>
                {
                    fourthShooter.gameObject.SetActive(false);
                }));
            }
        }

        // isActiveCancle decides whether the cancel button is shown for this item.
        btnCancel.SetActive(isActiveCancle);
        itemForm.SetActive(false);
    }

    /// <summary>
    /// The first call starts the rocket swap-in. If a rocket is already held, one rocket is added
    /// to the wallet instead and the wallet is saved.
    /// </summary>
    public void SetRocketShooter()
    {
        if (!hasRocketBubble)
        {
            scoreInfo.boosterPopCombo = boosterComboCount;
            hasRocketBubble = true;
            StartCoroutine(CoCreateComboShooter(true, true));
        }
        else
        {
            PriveLio.Wallet.Gain("rocket", 1, "clear");
            PriveLio.Wallet.Save();
        }
    }

    /// <summary>
    /// Pushes the queue back one step and brings in a rocket or a bomb as the current shooter.
    /// ballChangeState stays Change during the 0.3 s wait and the swap. It is returned to None only
    /// when isChangeBallState is true, once the whole sequence completes.
    /// </summary>
    private IEnumerator CoCreateComboShooter(bool isRocket, bool isChangeBallState)
    {
        if (directions[0].activeSelf)
        {
            DirectionActive(false);
            GuideAreaActive(false);
        }

        ballChangeState = BallChangeState.Change;
        yield return new WaitForSeconds(0.3f);

        // Every tween below is inserted at time 0 in this single sequence, so all the moves run in
        // parallel for 0.3 s.
        Sequence seq = new Sequence(new SequenceParms().OnComplete(delegate
        {
            if (isChangeBallState)
                ballChangeState = BallChangeState.None;
        }));

        // shooter 교체 animation
        float time = 0.3f;
        Vector3 ballSize = Vector3.one * Coordinate.sizeX;
        if (shooter != null)
        {
            Bubble nextShooterInfo;
            // The next ball moves to the third slot if a fourth ball exists. Otherwise it moves to
            // the fourth slot and goes through the third slot's position. When it goes to the
            // third slot, the existing third handler is reused and gets the next ball's data.
            if (nextShooter != null)
            { // nextshooter -> 3rd shooter
                nextShooterInfo = nextShooter.bubbleInfo;
                if (fourthShooter != null)
                {
                    if (thirdShooter == null)
                    {
                        thirdShooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
                        thirdShooter.transform.localScale = ballSize * nextScale;
                        thirdShooter.gameObject.name = "shooter";
                        thirdShooter.objname = "shooter";
                    }

                    thirdShooter.SetData(nextShooterInfo, BubbleState.Stay);
                    thirdShooter.transform.position = nextPosition.transform.position;

                    Vector3 start2 = nextPosition.transform.position;
                    Vector3 end2 = thirdPosition.transform.position;
                    Vector3 pointStart2 = (start2 + end2) * 0.5f + new Vector3(-0.05f, -0.05f, 0.0f);
                    Vector3[] path2 = new Vector3[]
                    {
                    start2,
                    pointStart2,
                    end2
                    };
                    TweenParms parm = new TweenParms().Prop("position", new PlugVector3Path(path2, PathType.Curved));
                    seq.Insert(0, HOTween.To(thirdShooter.transform, time, parm));
                    seq.Insert(0, HOTween.To(thirdShooter.transform, time, "localScale", ballSize * thirdScale));
                }
                else
                {
                    fourthShooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
                    fourthShooter.transform.localScale = ballSize * nextScale;
                    fourthShooter.gameObject.name = "shooter";
                    fourthShooter.objname = "shooter";

                    fourthShooter.SetData(nextShooterInfo, BubbleState.Stay);
                    fourthShooter.transform.position = nextPosition.transform.position;

                    Vector3 start2 = nextPosition.transform.position;
                    Vector3 end2 = fourthPosition.transform.position;
                    Vector3 pointStart2 = thirdPosition.transform.position;
                    Vector3[] path2 = new Vector3[]
                    {
                    start2,
                    pointStart2,
                    end2
                    };
                    TweenParms parm = new TweenParms().Prop("position", new PlugVector3Path(path2, PathType.Curved));
                    seq.Insert(0, HOTween.To(fourthShooter.transform, time, parm));
                    seq.Insert(0, HOTween.To(fourthShooter.transform, time, "localScale", ballSize * fourthScale));
                }
            }

            // shooter -> next shooter
            nextShooterInfo = shooter.bubbleInfo;
            if (nextShooter == null)
            {
                nextShooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
                nextShooter.transform.localScale = ballSize;
                nextShooter.gameObject.name = "shooter";
                nextShooter.objname = "shooter";
            }

            nextShooter.SetData(nextShooterInfo, BubbleState.Stay);
            nextShooter.transform.position = currentPosition.transform.position;

            Vector3 start = currentPosition.transform.position;
            Vector3 end = nextPosition.transform.position;
            Vector3 pointStart = (start + end) * 0.5f + new Vector3(0.2f, 0.2f, 0.0f);
            Vector3[] path = new Vector3[]
            {
                start,
                pointStart,
                end
            };
            TweenParms parm2 = new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Curved));
            seq.Insert(0, HOTween.To(nextShooter.transform, time, parm2));
            seq.Insert(0, HOTween.To(nextShooter.transform, time, "localScale", ballSize * nextScale));
        }
        else
        {
            shooter = BMPool.GetItem<BubbleHandler>("Bubble", shooterBoard.transform);
            shooter.transform.localScale = ballSize;
            shooter.gameObject.name = "shooter";
            shooter.objname = "shooter";
        }

        Vector3[] shooterPath = new Vector3[3];
        Bubble currentShooterInfo = new Bubble();
        if (isRocket)
        {
            // x and y of -1 mark the rocket as having no grid cell.
            currentShooterInfo.t = (int)BubbleType.Rocket;
            currentShooterInfo.x = -1;
            currentShooterInfo.y = -1;

            shooter.transform.position = rocketComboProgress.transform.position;
            // The fly-in starts at the combo gauge, 5 units closer to the camera on z, and ends at
            // currentPosition.
            shooterPath[0] = rocketComboProgress.transform.position + new Vector3(0f, 0f, -5);

            rocketComboProgress.InitGauge();
            if (State == GAMESTATE.PLAY && onBoosterRocket != null)
                onBoosterRocket();

            Scene.SendMessage<PlaySceneHandler>("ShowTutorial", 4);
        }
        else
        {
            currentShooterInfo.t = (int)BubbleType.Bomb;

            shooter.transform.position = bombComboProgress.transform.position;
            shooterPath[0] = bombComboProgress.transform.position + new Vector3(0f, 0f, -5);

            // The bomb path also clears scoreInfo.dropCount before resetting the bomb gauge.
            scoreInfo.dropCount = 0;
            bombComboProgress.InitGauge();
            if (State == GAMESTATE.PLAY && onBoosterBomb != null)
                onBoosterBomb();

            Scene.SendMessage<PlaySceneHandler>("ShowTutorial", 2);
        }

        shooter.SetData(currentShooterInfo, BubbleState.Stay);

        shooterPath[2] = currentPosition.transform.position;
        shooterPath[1] = (shooterPath[0] + shooterPath[2]) * 0.5f;
        // The midpoint keeps the shooter's current depth rather than the average of the two end
        // depths.
        shooterPath[1].z = shooter.transform.position.z;

        TweenParms tweenParm = new TweenParms().Prop("position", new PlugVector3Path(shooterPath, PathType.Curved))
            .Ease(EaseType.Linear).OnComplete(delegate
            {
            });
        seq.Insert(0, HOTween.To(shooter.transform, time, tweenParm));
        seq.Insert(0, HOTween.To(shooter.transform, time, "localScale", ballSize));
        seq.Play();

        // Only the current shooter gets the ready effect set to true. The other active queued
        // balls get it set to false.
        SetReadyEffect(shooter, true);
        if (nextShooter != null && nextShooter.gameObject.activeSelf)
            SetReadyEffect(nextShooter, false);
        if (thirdShooter != null && thirdShooter.gameObject.activeSelf)
            SetReadyEffect(thirdShooter, false);
        if (fourthShooter != null && fourthShooter.gameObject.activeSelf)
            SetReadyEffect(fourthShooter, false);

        if (onItemReset != null)
            onItemReset();
    }

    private void MouseTouch()
    {
        // Input is only read while the shooter is in the Stay state.
        if (shooterState != ShooterState.Stay)
            return;

        // A press only counts if any hit along the pointer ray has the _PlayTouchArea tag. Outside
        // that area the aim guides are hidden and nothing fires.
        RaycastHit[] allHits = Physics.RaycastAll(viewCamera.ScreenPointToRay(Input.mousePosition));
        bool isTouchArea = false;
        for (int i = 0; i < allHits.Length; i++)
        {
            if (allHits[i].collider.gameObject.CompareTag("_PlayTouchArea"))
            {
                isTouchArea = true;
                break;
            }
        }

        if (!isTouchArea)
        {
            if (directions[0].activeSelf)
            {
                DirectionActive(false);
                GuideAreaActive(false);
            }

            return;
        }

        // An item ball, when present, is aimed and fired instead of the normal shooter.
        BubbleHandler targetShooter = itemShooter != null ? itemShooter : shooter;

        if (Input.GetMouseButtonUp(0)) // 마우스를 떼었을 때 슈터 발사
        {
            // If the aim guide is not showing, no aim took place, so releasing does nothing.
            if (!directions[0].activeSelf)
                return;

            // For a quick release under 0.15 s, the direction stored in prev2ShooterDirection is
            // used. If it differs from the current direction by more than 30°, the shot is
            // cancelled. For example, a 40° swerve in a fast flick cancels the shot, while a 20°
            // one fires along the earlier direction.
            if (prev2ShooterDirection != Vector3.zero && touchTime < 0.15f)
            {
                float angle = GetAngle(shooterDirection, prev2ShooterDirection);
                if (angle > 30f)
                {
                    if (directions[0].activeSelf)
                    {
                        DirectionActive(false);
                        GuideAreaActive(false);
                    }
                    return;
                }

                shooterDirection = prev2ShooterDirection;
            }

            // A destination is only computed here for Normal balls.
            if (targetShooter.bubbleInfo.t == (int)BubbleType.Normal)
            {
                if (!isSpinner)
                    SetDestPosition(targetShooter);
                else
                    SetDestPositionForSpinner(targetShooter);
            }

            DirectionActive(false);
            GuideAreaActive(false);

            // In endless mode the shot waits for the server reply: SendShooterReq sends the
            // request, and EndlessFire sets Move. Elsewhere the shooter moves at once.
            if (GameManager._Instance.IsEndlessModel)
            {
                gamePlayModule.SendShooterReq();
            }
            else
            {
                shooterState = ShooterState.Move;
            }
        }
        else if (Input.GetMouseButton(0)) // 마우스를 눌렀을 때 방향 계산
        {
            if (UnityHelper.IsPointerOverUI()) return;

            // In endless mode with no balls left, holding shows a tip instead of aiming, unless a
            // tip window is already open.
            if (GameManager._Instance.IsEndlessModel && remainCount <= 0 && !Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.Tips))
            {
                Singleton<UIManager>.Instance.ShowTips("今日免费泡泡次数已全部消耗", EnumTipType.Endless_Ball);
                return;
            }

            Vector3 position = viewCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            Vector3 from = targetShooter.gameObject.transform.position;
            SetShooterDirection(position, from);

            if (!isSpinner)
                DirectionMove(targetShooter);
            else
                SpinnerDirectionMove(targetShooter);
        }
    }

    void EndlessFire(Message msg)
    {
        if (msg != null)
        {
            var sprotoType = msg["msg"] as C2SSprotoType.req_bubble_fire.response;
            if (sprotoType.error_code == 100000)
            {
                // The count is refreshed only when error_code equals 100000. For example, a daily
                // count of 50 with 10 used gives remainCount 41.
                remainCount = (int)(sprotoType.daily_bubble_count - sprotoType.use_bubble_count) + 1;
                shooterState = ShooterState.Move;
            }
        }
    }

    public void TutorialGuide(Vector3 pos)
    {
        // pos is an offset from the camera position. It is aimed at the normal shooter just like a
        // held touch would be.
        Vector3 fromPos = viewCamera.transform.position + pos;
        BubbleHandler targetShooter = shooter;

        Vector3 from = targetShooter.gameObject.transform.position;
        SetShooterDirection(fromPos, from);
        if (!isSpinner)
            DirectionMove(targetShooter);
        else
            SpinnerDirectionMove(targetShooter);
    }

    private void SetShine()
    {
        // The shine on the change button starts on release and stops on press.
        if (Input.GetMouseButtonUp(0))
        {
            changeShine.StartAnimation();
        }
        else if (Input.GetMouseButtonDown(0))
        {
            changeShine.StopAnimation();
        }
    }

    /// <summary>
    /// Chooses the ball to fire and starts CoShoot. The flight takes one second per 60 path points,
    /// or per 90 on a spinner board. For example, 120 points give 2 s, or about 1.33 s on a
    /// spinner. The state becomes None, so input stops while the ball flies.
    /// </summary>
    private void Shoot()
    {
        commonShootCount++;

        changeShine.StopAnimation();
        // 스킬 사용했는지 체크
        if (UseItem())
        {
            btnCancel.SetActive(false);
            moveShooter = itemShooter;
            onUseItem(((BubbleType)moveShooter.bubbleInfo.t).ToString(), false);

            // On the level one below each item's unlock level, firing that item resets
            // commonShootCount to 0.
            if (currentLevel.levelNumber == Director.unlockRainbowItem - 1 && IsRainbowBubble(moveShooter.bubbleInfo.t))
            {
                commonShootCount = 0;
            }
            else if (currentLevel.levelNumber == Director.unlockLightningItem - 1 && IsLightningBubble(moveShooter.bubbleInfo.t))
            {
                commonShootCount = 0;
            }
        }
        else
        {
            moveShooter = shooter;
            if (IsChargingBubble(moveShooter.bubbleInfo.t) && onUseItem != null)
            {
                onUseItem(((BubbleType)moveShooter.bubbleInfo.t).ToString(), true);
            }
        }
        
        float time = !isSpinner ? movePaths.Count / 60f : movePaths.Count / 90f;
        shooterState = ShooterState.None;
        StartCoroutine(CoShoot(time));
    }

    private IEnumerator CoShoot(float time)
    {
        // A rocket does not follow movePaths. Its animator is moved under this object, placed 5
        // units toward the camera and played, and the state becomes Park at once.
        if (moveShooter.bubbleInfo.t == (int)BubbleType.Rocket)
        {
            if (onBombReset != null)
            {
                onBombReset(false);
            }
            BMSoundHelper.Play("bubble_rocket");
            moveShooter.bubbleInfo.x = -1;
            moveShooter.bubbleInfo.y = -1;

            Vector3 start = moveShooter.transform.position;
            start.z -= 5;
            Animator rocket = moveShooter.GetAnimator();
            rocket.transform.parent = transform;
            rocket.transform.position = start;
            rocket.Play("play");
            StartCoroutine(CoWaitAnimation(rocket));
            shooterState = ShooterState.Park;
            // 57.29578 converts radians to degrees. The extra -90° makes a straight-up direction
            // (0, 1) give a rotation of 0.
            float angleZ = (57.29578f) * Mathf.Atan2(shooterDirection.y, shooterDirection.x) - 90f;
            rocket.transform.localRotation = Quaternion.Euler(0, 0, angleZ);
            if (hasRocketBubble)
            {
                hasRocketBubble = false;
                scoreInfo.boosterPopCombo = -1;
            }

            yield break;
        }
        else if (IsBombBubble(moveShooter.bubbleInfo.t))
        {
            hasBombBubble = false;
        }

        BMSoundHelper.Play("bubble_shoot", false, 1f);

        // Each path point gets time / Count seconds. The ball is placed on point i, then the loop
        // waits until the elapsed frame time reaches i intervals, so it never runs ahead of the
        // schedule.
        float intervalTime = time / movePaths.Count;
        float addedTime = 0;

        moveShooter.StartTail();

        for (int i = 0; i < movePaths.Count; i++)
        {
            moveShooter.transform.position = movePaths[i];
            // bounceSound holds the indices of the path points where a bounce sound plays.
            if (bounceSound.Contains(i))
            {
                BMSoundHelper.Play("bubble_bounce", false, 1f);
            }
            while (addedTime < intervalTime * i)
            {
                yield return null;
                addedTime += Time.deltaTime;
            }
        }

        // After more than 20 reflections the ball is returned to the pool and is not placed in the
        // grid.
        if (reflectCount > 20)
        {
            BMPool.Abandon(moveShooter.gameObject);
            moveShooter = null;
        }
        else
        {
            // On a spinner board, the spinner cell shakes and the board rotates from the wall hit
            // position and direction before the ball is set.
            if (isSpinner)
            {
                BubbleHandler handler = grid.Get(Coordinate.spinnerPoint);
                handler.AnimationShake();

                Rotate(parkingStateInfo.hitWallPos, parkingStateInfo.direction);
            }

            BMSoundHelper.Play("bubble_join", false, 1f);
            moveShooter.StopTail();
            grid.Set(parkingStateInfo.destPoint, moveShooter);
        }
        // Park is set both after placement and after abandonment, so the step after the shot runs
        // in either case.
        shooterState = ShooterState.Park;
    }

    /// <summary>
    /// Clears the per-shot pop and drop tallies and match lists before the next shot is scored.
    /// </summary>
    private void InitComboScore()
    {
        scoreInfo.popScore = 0;
        scoreInfo.dropScore = 0;
        scoreInfo.popComboPositions.Clear();
        scoreInfo.dropComboPositions.Clear();
        scoreInfo.matchBubbles.Clear();
        prevMatchBubbleCount = 0;
        testTime = 0.0f;
    }

    /// <summary>
    /// A shot that popped anything adds 1 to boosterPopCombo, capped at boosterComboCount. This
    /// only counts for a Normal ball, when the rocket is unlocked and not already held. A shot that
    /// popped nothing resets the combo to -1 and clears the gauge, unless a rocket is already held.
    /// </summary>
    private void CheckBooster()
    {
        if (scoreInfo.popScore > 0)
        {
            if (isUnlockRocket && !hasRocketBubble && moveShooter.bubbleInfo.t == (int)BubbleType.Normal &&
                scoreInfo.boosterPopCombo < boosterComboCount)
                scoreInfo.boosterPopCombo++;
        }
        else
        {
            if (!hasRocketBubble)
            {
                scoreInfo.boosterPopCombo = -1;
                rocketComboProgress.InitGauge();
            }
        }

        // The gauge shows boosterPopCombo + 1. With boosterComboCount 5 and a start of -1, five
        // popping shots in a row give 0, 1, 2, 3 and 4, and the fifth reaches 5 and grants the
        // rocket. Tutorial 3 appears on the first one.
        if (isUnlockRocket && !hasRocketBubble && moveShooter.bubbleInfo.t == (int)BubbleType.Normal)
        {
            if (scoreInfo.boosterPopCombo + 1 == 1)
                Scene.SendMessage<PlaySceneHandler>("ShowTutorial", 3);
            rocketComboProgress.SetGauge(boosterComboCount, scoreInfo.boosterPopCombo + 1);
            if (scoreInfo.boosterPopCombo + 1 >= boosterComboCount)
            {
                hasRocketBubble = true;

                if (State == GAMESTATE.PLAY && onBoosterRocket != null)
                    onBoosterRocket();

                rocketComboProgress.SetArrow(DataContainer<Data.Root>.Data.userdata.record.isFirstRocketBooster);
            }
        }
        GenerateShooter(false, true);
    }

    public void SetPopCombo()
    {
        // popCombo goes from -1 to 0 on the first popping shot, so the combo animation starts from
        // the second popping shot in a row.
        if (scoreInfo.popScore > 0)
        {
            if (scoreInfo.popCombo < boosterComboCount)
                scoreInfo.popCombo++;
        }
        else
        {
            scoreInfo.popCombo = -1;
        }

        if (scoreInfo.popScore > 0 && scoreInfo.popCombo > 0)
        {
            StartCoroutine(CoPopComboAnimation(0f));
        }
    }

    public void SetDropCombo()
    {
        // dropCombo rises only when a shot both pops and drops, up to 2. A shot that pops without
        // dropping leaves it as it was, and only a shot with no pop resets it to -1.
        if (scoreInfo.popScore > 0 && scoreInfo.dropScore > 0)
        {
            if (scoreInfo.dropCombo < 2)
                scoreInfo.dropCombo++;
        }
        else if (scoreInfo.popScore <= 0)
        {
            scoreInfo.dropCombo = -1;
        }
        if (scoreInfo.dropScore > 0 && scoreInfo.dropCombo >= 0)
        {
            StartCoroutine(CoDropComboAnimation(1f)); // after the falls (at most about 1 s) have landed
        }
    }
}
