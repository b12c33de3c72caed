/*
 * Runs the level-map overlay: the gold and star counters, a level-clear reward box, a lucky-spin
 * countdown and a daily-challenge button, each unlocked by saved level-clear records.
 * OnEnterUIOveray kills leftover tweens, resets the icons and rebuilds every widget from
 * DataContainer, PlayerModel, PlayerPrefs and the clock. It then subscribes to wallet changes, and
 * OnLeaveUIOveray unsubscribes, so the two calls must alternate. The three looping wiggle-and-hop
 * sequences are built lazily and kept in fields, so a refresh reuses a running loop instead of
 * stacking a second one. HideOverlay and ShowOverlay slide the side items out and back from
 * positions captured in Awake. Update and OnApplicationPause watch for the midnight hour to hide
 * the challenge and later start the next day's challenge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio;
using Data;
using Holoville.HOTween;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour whose public enter/leave and show/hide methods are the entry points for the
/// overlay interfaces it implements. Unity calls Awake, Update and OnApplicationPause itself.
/// </summary>
public class SettingOverlayHandler : MonoBehaviour, IUIOverlay, IHandlerBase
{
    [SerializeField] private Camera cam;
    
    [SerializeField]
    private GameObject curtain;
    
    public TextMeshPro coincount;
    public TextMeshPro starcount;
    public TextMeshPro dataSet;
    [Space]
    public GameObject[] rightItem;
    public GameObject[] leftItem;
    [Space]
    #region LevelClearBOX
    public GameObject levelClearBox;
    public GameObject levelClearBoxIcon;
    public GameObject levelClearBoxOpen;
    public Text levelClearBoxText;
    public AnimateScaleUpAndDown aniLevelClearBox;
    #endregion
    public tk2dUIMask mask;
    #region Lucky Spin
    public TextMeshPro luckySpinText;
    public BoxCollider luckySpin;
    public GameObject luckySpinLockSprite;
    public GameObject luckySpinClick;
    public GameObject luckySpinUI;
    public GameObject luckyIcon;
    public AnimateScaleUpAndDown aniLuckySpin;
    #endregion
    #region Daily Challenge
    public GameObject challenge;
    public tk2dSprite challengeIcon;
    public tk2dProgress challengeProgress;
    public TextMeshPro challengeText;
    public tk2dSprite challengeLock;
    public BoxCollider challengeCollider;
    public GameObject challengeBtnOpen;
    public GameObject challengeTimerbar;
    public TextMeshPro challengeRemainTime;
    public AnimateScaleUpAndDown aniChallenge;

    #endregion

    /// <summary>
    /// Popups stacked down the left edge by SetPositionLeftPopups; OnEnterUIOveray empties the list
    /// before laying it out.
    /// </summary>
    private List<GameObject> leftPopups = new List<GameObject>();

    /// <summary>
    /// Captured once in Awake, index for index with rightItem and leftItem, and read by
    /// SetItemPosition, ShowOverlay and HideOverlay, so the item arrays must keep their length
    /// after Awake.
    /// </summary>
    private Vector3[] orgRightItemPos;
    private Vector3[] orgLeftItemPos;

    /// <summary>
    /// isHide records whether the side items are slid out; hideTime counts seconds since the last
    /// HideOverlay call, and Update slides the items back once it reaches 0.1.
    /// </summary>
    private bool isHide = false;
    private float hideTime = 0f;


    /// <summary>
    /// seq drives the slide in or out; the other three are endless loops for the box, spin and
    /// challenge icons. Each builder creates its loop only when the field is null, so killing a
    /// loop must also null its field or that loop is never rebuilt.
    /// </summary>
    private Sequence seq;
    private Sequence shakeSeq;
    private Sequence luckySpinSeq;
    private Sequence challengeSeq;

    private int rewardStarCount;
    /// <summary>
    /// Lucky-spin reward moment, refreshed by SetSpinTime from the saved string; CoStartTimer
    /// parses its own local copy instead of reading this field.
    /// </summary>
    private DateTime rewardTime;
    
    /// <summary>
    /// True while today's challenge widget is in play; Update and OnApplicationPause flip it around
    /// hour 0 so that each transition runs once.
    /// </summary>
    private bool challengeActive;

    /// <summary>
    /// Records the layout before any slide tween moves the items, so it has to run before the first
    /// HideOverlay.
    /// </summary>
    private void Awake()
    {
        this.orgRightItemPos = new Vector3[rightItem.Length];
        int i = 0;
        for (int count = rightItem.Length; i < count; i += 1)
        {
            this.orgRightItemPos[i] = rightItem[i].transform.localPosition;
        }
        this.orgLeftItemPos = new Vector3[leftItem.Length];
        int j = 0;
        for (int count = leftItem.Length; j < count; j += 1)
        {
            this.orgLeftItemPos[j] = leftItem[j].transform.localPosition;
        }
    }

    

    /// <summary>
    /// Part of the handler interface; it does nothing here.
    /// </summary>
    public void DoDataExchange()
    {
    }

    /// <summary>
    /// Rebuilds the overlay from scratch on each entry. The tweens are killed first so the icon
    /// poses reset below are not overwritten by a still-running sequence, and the nulled fields let
    /// the builders create fresh loops.
    /// </summary>
    public void OnEnterUIOveray(object param)
    {
        challenge.SetActive(false);
        luckySpinUI.SetActive(false);
        if (seq != null)
        {
            HOTween.Kill(seq);
        }
        if (shakeSeq != null)
        {
            HOTween.Kill(shakeSeq);
            shakeSeq = null;
        }
        if (luckySpinSeq != null)
        {
            HOTween.Kill(luckySpinSeq);
            luckySpinSeq = null;
        }
        if(challengeSeq != null)
        {
            HOTween.Kill(challengeSeq);
            challengeSeq = null;
        }
        // Killing a loop leaves its icon wherever the tween stopped, so both icons are put back at
        // their rest rotation and position here.
        levelClearBoxIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        levelClearBoxIcon.transform.localPosition = new Vector3(0.02f, -0.09f, 0f);

        luckyIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        luckyIcon.transform.localPosition = new Vector3(0f, -0f, 0f);

        this.hideTime = 0f;
        this.isHide = false;

        leftPopups.Clear();

        SetText();

        SetStarCount();

        SetItemPosition();

        SetPositionLeftPopups();

        SetLevelClearBox();

        SetLuckySpin();

        // During hour 0 (midnight to 1 a.m. local time) the challenge stays hidden; Update may
        // bring it back once the hour changes.
        if (DateTime.Now.Hour == 0)
        {
            challengeActive = false;
            challenge.SetActive(false);
        }
        else
        {
            challengeActive = true;
            SetDailyChallengeIcon();
        }

        // The data-set label, which names the active data postfix, is shown only when cheats are
        // enabled.
        if(Profile.IsEnableCheat)
        {
            dataSet.gameObject.SetActive(true);
            dataSet.text = $"DataSet : {DataContainer<Data.Root>.GetPostfix()}";
        }
        else
        {
            dataSet.gameObject.SetActive(false);
        }

        // Removed again in OnLeaveUIOveray. Entering twice without leaving would register the
        // handler twice, so every enter must be paired with a leave.
        Wallet.itemChangedCallback += this.OnChangedItem;
        
        HOTween.Complete(levelClearBoxIcon.transform);
    }

    /// <summary>
    /// Puts the challenge button into one of five states. It is locked until the level record at
    /// package 1, index 19 is clear, and hidden outside Director's challenge time. It shows
    /// progress while the saved reach count is below the day's target. Once the target is met, it
    /// is hidden if Director grants the reward, or shows an open button with a wiggle loop if it
    /// does not. It is also the close callback of DailyChallengePopup, so it must cope with being
    /// called while its loop and timer already run.
    /// </summary>
    private void SetDailyChallengeIcon()
    {
        challenge.SetActive(true);
        aniChallenge.StopAnimation();
        // DayOfWeek runs from Sunday = 0 to Saturday = 6, so CHALLENGE_ICON_SPRITE and
        // CHALLENGE_TARGET each need seven entries in that order.
        var dayOfWeek = (int)DateTime.Now.DayOfWeek;
        challengeIcon.spriteName = Common.CHALLENGE_ICON_SPRITE[dayOfWeek];
        if (DataContainer<Data.Root>.Data.packages[1].levels[19].record.isClear)
        {
            if(Director.IsDailyChallengeTime())
            {
                // Progress toward today's target, defaulting to 0 when the key has never been
                // written.
                int count = PlayerPrefs.GetInt("CHALLENGE_REACH_COUNT", 0);
                challengeLock.gameObject.SetActive(false);
                challengeCollider.enabled = true;
                if (count >= Common.CHALLENGE_TARGET[dayOfWeek])
                {
                    // A true result hides the widget; false leaves the claimable state set up
                    // below.
                    var rewardResult = Director.GetDailyChallengeReward();
                    if (rewardResult)
                    {
                        challenge.SetActive(false);
                        aniChallenge.StopAnimation();
                        if (challengeSeq != null)
                        {
                            HOTween.Kill(challengeSeq);
                            challengeSeq = null;
                        }
                    }
                    else
                    {
                        challengeBtnOpen.SetActive(true);
                        challengeProgress.gameObject.SetActive(false);
                        challengeTimerbar.SetActive(true);
                        challengeTimerbar.transform.localPosition =
                            new Vector3(0f, -1.7f, -3f);
                        aniChallenge.StartAnimation();
                        if (challengeSeq == null)
                        {
                            // Loops(-1) repeats endlessly. Each cycle is about 2.2 s of ±5°
                            // rotation steps every 0.2 s, with two 0.19-unit hops and a final 0.09
                            // hop; the spin and box icons use the same pattern. The loop is built
                            // only when the field is null, so a repeat call keeps the running
                            // loop.
                            challengeSeq = new Sequence(new SequenceParms().Loops(-1));
                            challengeSeq.Insert(0f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 5f)));
                            challengeSeq.Insert(0.2f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, -5f)));
                            challengeSeq.Insert(0.4f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 5f)));
                            challengeSeq.Insert(0.6f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, -5f)));
                            challengeSeq.Insert(0.8f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 0f)));
                            challengeSeq.Insert(1f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, -5f)));
                            challengeSeq.Insert(1.2f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 0f)));
                            challengeSeq.Insert(1.4f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, -5f)));
                            challengeSeq.Insert(1.6f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 0f)));
                            challengeSeq.Insert(1.8f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, -5f)));
                            challengeSeq.Insert(2f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localRotation",
                                    Quaternion.Euler(0f, 0f, 0f)));
                            challengeSeq.Insert(0f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localPosition",
                                    new Vector3(0f, 0.19f, 0f)));
                            challengeSeq.Insert(0.2f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localPosition",
                                    new Vector3(0f, 0f, 0f)));
                            challengeSeq.Insert(0.6f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localPosition",
                                    new Vector3(0f, 0.19f, 0f)));
                            challengeSeq.Insert(0.8f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.2f,
                                    "localPosition",
                                    new Vector3(0f, 0f, 0f)));
                            challengeSeq.Insert(1f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.1f,
                                    "localPosition",
                                    new Vector3(0f, 0.09f, 0f)));
                            challengeSeq.Insert(1.1f,
                                HOTween.To(challengeIcon.gameObject.transform,
                                    0.1f,
                                    "localPosition",
                                    new Vector3(0f, 0.0f, 0f)));
                            challengeSeq.Play();
                        }

                        // Stopping by name first leaves exactly one countdown running when this
                        // method runs again.
                        StopCoroutine("CoStartChallengeTimer");
                        StartCoroutine("CoStartChallengeTimer");
                    }
                    
                }
                else
                {
                    aniChallenge.StopAnimation();
                    if (challengeSeq != null)
                    {
                        HOTween.Kill(challengeSeq);
                        challengeSeq = null;
                    }

                    challengeBtnOpen.SetActive(false);
                    challengeProgress.gameObject.SetActive(true);
                    // For example, a count of 3 against a target of 5 shows "3/5" and fills the
                    // bar to 60 percent.
                    challengeText.text = $"{count}/{Common.CHALLENGE_TARGET[dayOfWeek]}";
                    challengeProgress.Percent = ((float)count / (float)Common.CHALLENGE_TARGET[dayOfWeek]) * 100f;
                    challengeTimerbar.SetActive(true);
                    challengeTimerbar.transform.localPosition = new Vector3(0f, -1.5f, -3f);
                    StopCoroutine("CoStartChallengeTimer");
                    StartCoroutine("CoStartChallengeTimer");
                }
            }
            else
            {
                // The level is clear but it is outside challenge time, so the whole widget is
                // hidden.
                aniChallenge.StopAnimation();
                if (challengeSeq != null)
                {
                    HOTween.Kill(challengeSeq);
                    challengeSeq = null;
                }
                challenge.SetActive(false);
            }
            
        }
        else
        {
            aniChallenge.StopAnimation();
            if (challengeSeq != null)
            {
                HOTween.Kill(challengeSeq);
                challengeSeq = null;
            }
            // Locked state: progress and timer are hidden and the collider is disabled, so the
            // button cannot be tapped.
            challengeLock.gameObject.SetActive(true);
            challengeText.text = "Win LV.30";
            challengeProgress.gameObject.SetActive(false);
            challengeCollider.enabled = false;
            challengeBtnOpen.SetActive(false);
            challengeTimerbar.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down to the next local midnight once a second. tomorrow strips the time of day from
    /// now and adds one day, so at 21:15:30 the label starts at 02:44:30. The loop ends once
    /// midnight passes and leaves the last text in place. Only hours, minutes and seconds are
    /// printed, which is enough because the span is under a day.
    /// </summary>
    private IEnumerator CoStartChallengeTimer()
    {
        var now = DateTime.Now;
        var tomorrow = now.Subtract(now.TimeOfDay).AddDays(1);
        var remain = tomorrow - DateTime.Now;
        while (remain.TotalSeconds > 0)
        {
            remain = tomorrow - DateTime.Now;
            challengeRemainTime.text = $"{remain.Hours:D2}:{remain.Minutes:D2}:{remain.Seconds:D2}";
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Unlocked once the level at package 1, index 8 is clear. A coroutine can only start on an
    /// active GameObject, hence the activeSelf check; while the spin is still locked, any running
    /// wiggle is stopped. This is also the spin popup's close callback, which restarts the
    /// countdown that OnClickLuckySpin stopped.
    /// </summary>
    private void SetLuckySpin()
    {
        if (DataContainer<Data.Root>.Data.packages[1].levels[8].record.isClear)
        {
            luckySpinUI.SetActive(false);
            if (gameObject.activeSelf)
            {
                StopCoroutine("CoStartTimer");
                StartCoroutine("CoStartTimer");
            }

            luckySpinLockSprite.SetActive(false);
        }
        else
        {
            aniLuckySpin.StopAnimation();
            if (luckySpinSeq != null)
            {
                HOTween.Kill(luckySpinSeq);
                luckySpinSeq = null;
            }
        }
    }

    /// <summary>
    /// Waits for the saved spin time, then switches the button to its clickable, wiggling state. A
    /// missing or unparseable string leaves rewardTime at DateTime.MinValue, so the remaining span
    /// is negative, the loop is skipped and the button is ready at once.
    /// </summary>
    private IEnumerator CoStartTimer()
    {
        DateTime.TryParse(PlayerPrefs.GetString("SPIN_REWARD_TIME"), out var rewardTime);
        var remain = rewardTime - DateTime.Now;
        while (remain.TotalSeconds > 0)
        {
            remain = rewardTime - DateTime.Now;
            luckySpinText.text = $"{remain.Hours:D2}:{remain.Minutes:D2}:{remain.Seconds:D2}";
            // Ticks once a second; the label prints the span's hours, minutes and seconds, and no
            // days part.
            yield return new WaitForSeconds(1);
        }

        luckySpinClick.SetActive(true);
        aniLuckySpin.StartAnimation();

        // The same lazy endless wiggle as the challenge icon, built only while the field is null.
        if (luckySpinSeq == null)
        {
            luckySpinSeq = new Sequence(new SequenceParms().Loops(-1));
            luckySpinSeq.Insert(0f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 5f)));
            luckySpinSeq.Insert(0.2f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, -5f)));
            luckySpinSeq.Insert(0.4f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 5f)));
            luckySpinSeq.Insert(0.6f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, -5f)));
            luckySpinSeq.Insert(0.8f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 0f)));
            luckySpinSeq.Insert(1f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, -5f)));
            luckySpinSeq.Insert(1.2f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 0f)));
            luckySpinSeq.Insert(1.4f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, -5f)));
            luckySpinSeq.Insert(1.6f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 0f)));
            luckySpinSeq.Insert(1.8f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, -5f)));
            luckySpinSeq.Insert(2f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localRotation",
                    Quaternion.Euler(0f, 0f, 0f)));
            luckySpinSeq.Insert(0f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localPosition",
                    new Vector3(0f, 0.19f, 0f)));
            luckySpinSeq.Insert(0.2f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localPosition",
                    new Vector3(0f, 0f, 0f)));
            luckySpinSeq.Insert(0.6f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localPosition",
                    new Vector3(0f, 0.19f, 0f)));
            luckySpinSeq.Insert(0.8f,
                HOTween.To(luckyIcon.transform,
                    0.2f,
                    "localPosition",
                    new Vector3(0f, 0f, 0f)));
            luckySpinSeq.Insert(1f,
                HOTween.To(luckyIcon.transform,
                    0.1f,
                    "localPosition",
                    new Vector3(0f, 0.09f, 0f)));
            luckySpinSeq.Insert(1.1f,
                HOTween.To(luckyIcon.transform,
                    0.1f,
                    "localPosition",
                    new Vector3(0f, 0.0f, 0f)));
            luckySpinSeq.Play();
        }
    }

    /// <summary>
    /// Moves the next free spin forward by the given hours, counting from the stored time if one
    /// exists and from now if not. For example, a stored 10:00 with hours = 4 becomes 14:00 that
    /// day. The result is saved as "yyyy/MM/dd HH:mm:ss", the string that CoStartTimer later
    /// parses.
    /// </summary>
    private void SetSpinTime(int hours)
    {
        var time = PlayerPrefs.GetString("SPIN_REWARD_TIME", "NONE");
        PlayerPrefs.SetString(
            "SPIN_REWARD_TIME",
            (time != "NONE" ? DateTime.Parse(time).AddHours(hours) : DateTime.Now.AddHours(hours))
            .ToString("yyyy/MM/dd HH:mm:ss"));
        // Writes the preferences to disk at once.
        PlayerPrefs.Save();
        DateTime.TryParse(PlayerPrefs.GetString("SPIN_REWARD_TIME"), out rewardTime);
        // Restarted so the countdown reads the new time.
        StopCoroutine("CoStartTimer");
        StartCoroutine("CoStartTimer");
    }


    /// <summary>
    /// Undoes OnEnterUIOveray: it unsubscribes from wallet changes and kills and nulls the three
    /// loops, so the next entry rebuilds them.
    /// </summary>
    public void OnLeaveUIOveray()
    {
        luckySpinUI.SetActive(false);
        challenge.SetActive(false);
        Wallet.itemChangedCallback -= this.OnChangedItem;
        
        if (shakeSeq != null)
        {
            HOTween.Kill(shakeSeq);
            shakeSeq = null;
        }
        
        if (luckySpinSeq != null)
        {
            HOTween.Kill(luckySpinSeq);
            luckySpinSeq = null;
        }
        if (challengeSeq != null)
        {
            HOTween.Kill(challengeSeq);
            challengeSeq = null;
        }
    }


    /// <summary>
    /// Stacks the left-side popups downward from (-4.12, -6, -1), 3.3 units apart: -6, -9.3, -12.6
    /// and so on.
    /// </summary>
    private void SetPositionLeftPopups()
    {
        var pos = new Vector3(-4.12f, -6f, -1f);
        for (int i = 0; i < leftPopups.Count; i++)
        {
            leftPopups[i].transform.localPosition = pos;
            pos.y += -3.3f;
        }
    }
    

    private void OnClickStore()
    {
        BMSoundHelper.Play("common_button", false, 1f);
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel, Array.Empty<object>());
    }

    /// <summary>
    /// Queues the settings popup, where the other handlers show theirs directly.
    /// </summary>
    private void OnClickSetting()
    {
        BMSoundHelper.Play("common_button", false, 1f);
        Scene.QueuePopup("SettingPopup", "Setting");
    }

    /// <summary>
    /// The countdown is stopped while the popup is open; the popup's close callback calls
    /// SetLuckySpin, which starts it again.
    /// </summary>
    private void OnClickLuckySpin()
    {
        BMSoundHelper.Play("common_button", false, 1f);
        StopCoroutine("CoStartTimer");
        Director.isOpenSpin = true;
        Scene.ShowPopup("LuckySpinPopup", "SettingOverlay", a => SetLuckySpin());
    }

    /// <summary>
    /// Switches the data set; the callback updates the label and tells the level scene to refresh
    /// from the new data.
    /// </summary>
    private void OnClickDataSet()
    {
        DataSetLoader.Toggle(() =>
        {
            dataSet.text = $"DataSet : {DataContainer<Data.Root>.GetPostfix()}";
            Scene.SendMessage<LevelSceneHandler>("Refresh", null, SendMessageOptions.RequireReceiver);
        });
    }

    /// <summary>
    /// Uses the same arithmetic as SetLevelClearBox. If the cleared levels have earned more boxes
    /// than GiftLevel has paid out, the reward popup opens, and its close callback refreshes the
    /// box and the gold text. Otherwise an info popup opens.
    /// </summary>
    private void OnClickLevelClearBox()
    {
        BMSoundHelper.Play("common_button", false, 1f);
        var clearCount = GetClearLevelCount();
        var boxCount = Singleton<PlayerModel>.Instance.GiftLevel / Common.REPEAT_REWARD_LEVEL;
        var count = clearCount / Common.REPEAT_REWARD_LEVEL;
        if (count > boxCount)
        {
            Scene.ShowPopup(
                "RewardPopup", 
                null,
                a =>
            {
                SetLevelClearBox();
                SetText();
            });
        }
        else
        {
            Scene.ShowPopup("LevelClearBoxPopup", null, null);
        }
    }

    /// <summary>
    /// Passes ClearLastLevel's result as "ok" with onlyClose set to false; on close the icon is
    /// rebuilt so that its state reflects any change the popup made.
    /// </summary>
    private void OnClickDailyChallenge()
    {
        BMSoundHelper.Play("common_button", false, 1f);
        var parms = new Dictionary<string, object>();
        parms.Add("onlyClose", false);
        var playResult = Director.ClearLastLevel();
        parms.Add("ok", playResult);
        Scene.ShowPopup("DailyChallengePopup", parms, a => SetDailyChallengeIcon());
    }

    /// <summary>
    /// Wallet callback; a change to any item refreshes the gold text.
    /// </summary>
    private void OnChangedItem(InventoryItem item, int count)
    {
        SetText();
    }

    /// <summary>
    /// Shows gold with thousands separators in a font that shrinks as the number grows: 999 gives
    /// "999" at 5.6, 4,500 gives size 4.7, and 12,345 gives "12,345" at 4.
    /// </summary>
    private void SetText()
    {
        var value = Singleton<PlayerModel>.Instance.Gold;
        
        coincount.text = $"{value:#,##0}";
        if (value >= 10000)
        {
            coincount.fontSize = 4f;
        }
        else if (value >= 1000)
        {
            coincount.fontSize = 4.7f;
        }
        else
        {
            coincount.fontSize = 5.6f;
        }
    }

    /// <summary>
    /// Total stars from the level data, formatted with thousands separators.
    /// </summary>
    private void SetStarCount()
    {
        var count = DataContainer<Data.Root>.Data.StarCount();
        starcount.text = $"{count:#,##0}";
    }

    /// <summary>
    /// Picks one of three box states from three counts, each divided by REPEAT_REWARD_LEVEL: boxes
    /// possible in the whole game, boxes earned by cleared levels and boxes already paid
    /// (GiftLevel). With a step of 10, a last level number of 199, 37 clears and GiftLevel 20, the
    /// counts are 20, 3 and 2, so the box shakes as claimable. With GiftLevel 30, boxCount 3 equals
    /// count and the label names level 40, the next threshold. Once boxCount reaches maxCount the
    /// box is hidden.
    /// </summary>
    private void SetLevelClearBox()
    {

        // The final level's levelNumber plus one, divided by the step; integer division drops any
        // partial last block.
        var maxCount = (DataContainer<Data.Root>.Data.packages[DataContainer<Data.Root>.Data.packages.Length - 1]
                            .levels[DataContainer<Data.Root>.Data.packages[DataContainer<Data.Root>.Data.packages.Length - 1].levels.Length - 1].levelNumber + 1) / Common.REPEAT_REWARD_LEVEL;
        var clearCount = GetClearLevelCount();
        var boxCount = Singleton<PlayerModel>.Instance.GiftLevel / Common.REPEAT_REWARD_LEVEL;
        if (boxCount >= maxCount)
        {
            levelClearBox.SetActive(false);
            aniLevelClearBox.StopAnimation();
            if (shakeSeq != null)
            {
                HOTween.Kill(shakeSeq);
                shakeSeq = null;
            }
            levelClearBoxIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            levelClearBoxIcon.transform.localPosition = new Vector3(0.02f, -0.09f, 0f);
            return;
        }
        var count = clearCount / Common.REPEAT_REWARD_LEVEL;
        if (count > boxCount)
        {
            levelClearBox.SetActive(true);
            levelClearBoxOpen.SetActive(true);
            levelClearBoxText.gameObject.SetActive(false);
            aniLevelClearBox.StartAnimation();
            if(shakeSeq == null)
            {
                // Endless box wiggle, built only while no loop is held, so repeated refreshes do
                // not stack tweens.
                shakeSeq = new Sequence(new SequenceParms().Loops(-1));
                shakeSeq.Insert(0f, HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 5)));
                shakeSeq.Insert(0.2f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, -5)));
                shakeSeq.Insert(0.4f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 5)));
                shakeSeq.Insert(0.6f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, -5)));
                shakeSeq.Insert(0.8f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 0)));
                shakeSeq.Insert(1f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, -5)));
                shakeSeq.Insert(1.2f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 0)));
                shakeSeq.Insert(1.4f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, -5)));
                shakeSeq.Insert(1.6f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 0)));
                shakeSeq.Insert(1.8f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, -5)));
                shakeSeq.Insert(2f, HOTween.To(levelClearBoxIcon.transform, 0.2f, "localRotation", Quaternion.Euler(0, 0, 0)));
                shakeSeq.Insert(0f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                shakeSeq.Insert(0.2f, HOTween.To(levelClearBoxIcon.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                shakeSeq.Insert(0.6f,
                    HOTween.To(levelClearBoxIcon.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                shakeSeq.Insert(0.8f, HOTween.To(levelClearBoxIcon.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                shakeSeq.Insert(1f, HOTween.To(levelClearBoxIcon.transform, 0.1f, "localPosition", new Vector3(0f, 0.09f, 0f)));
                shakeSeq.Insert(1.1f, HOTween.To(levelClearBoxIcon.transform, 0.1f, "localPosition", new Vector3(0f, 0.0f, 0f)));
                shakeSeq.Play();
            }
        }
        else
        {
            levelClearBox.SetActive(true);
            levelClearBoxOpen.SetActive(false);
            levelClearBoxText.gameObject.SetActive(true);
            aniLevelClearBox.StopAnimation();
            // Names the level that earns the next box: one step past the last block already
            // earned.
            var repeatCount = (count * Common.REPEAT_REWARD_LEVEL) + Common.REPEAT_REWARD_LEVEL;
            levelClearBoxText.text = $"关卡 {repeatCount}";
            aniLevelClearBox.StopAnimation();
            if (shakeSeq != null)
            {
                HOTween.Kill(shakeSeq);
                shakeSeq = null;
            }
            levelClearBoxIcon.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            levelClearBoxIcon.transform.localPosition = new Vector3(0.02f, -0.09f, 0f);
        }
    }

    /// <summary>
    /// Snaps the side items back to their Awake positions without animation. OnEnterUIOveray kills
    /// seq just before this, so no slide tween competes with the snap.
    /// </summary>
    private void SetItemPosition()
    {
        int i = 0;
        for (int count = rightItem.Length; i < count; i += 1)
        {
            rightItem[i].transform.localPosition = this.orgRightItemPos[i];
        }
        int j = 0;
        for (int count = leftItem.Length; j < count; j += 1)
        {
            leftItem[j].transform.localPosition = this.orgLeftItemPos[j];
        }
    }

    /// <summary>
    /// Slides the items home over 0.5 s, but only when they are hidden; the OnComplete delegate is
    /// empty. Clearing isHide first stops Update from calling this again on every frame.
    /// </summary>
    public void ShowOverlay()
    {
        if (this.isHide)
        {
            if (this.seq != null)
            {
                HOTween.Kill(this.seq);
            }
            this.isHide = false;
            this.seq = new Sequence(new SequenceParms().OnComplete(delegate ()
            {
            }));
            int i = 0;
            for (int count = rightItem.Length; i < count; i += 1)
            {
                this.seq.Insert(0f,
                    HOTween.To(rightItem[i].transform,
                        0.5f,
                        "localPosition",
                        this.orgRightItemPos[i]));
            }
            int j = 0;
            for (int count = leftItem.Length; j < count; j += 1)
            {
                this.seq.Insert(0f,
                    HOTween.To(leftItem[j].transform,
                        0.5f,
                        "localPosition",
                        this.orgLeftItemPos[j]));
            }
            this.seq.Play();
        }
    }

    /// <summary>
    /// Does two jobs each frame: it brings the side items back 0.1 s after the last HideOverlay
    /// call, and it watches the clock for the challenge.
    /// </summary>
    private void Update()
    {
        

        if (this.isHide)
        {
            this.hideTime += Time.deltaTime;
            if (this.hideTime >= 0.1f)
            {
                this.ShowOverlay();
            }
        }
        
        // The challenge checks below run only once the level that unlocks the challenge is clear.
        if(!DataContainer<Data.Root>.Data.packages[1].levels[19].record.isClear)
            return;
        var now = DateTime.Now;
        var challengeDay = PlayerPrefs.GetString("CHALLENGE_DAY", "");
        var today = DateTime.Today.ToString("yyyy/MM/dd");
        // Entering hour 0 hides the widget once. After hour 0, a new challenge starts only when
        // ClearLastLevel is false and CHALLENGE_DAY differs from today's yyyy/MM/dd string, so a
        // day that is already set up is not started twice.
        if (challengeActive && now.Hour == 0)
        {
            challenge.SetActive(false);
            challengeActive = false;
        }
        else if (!challengeActive && now.Hour != 0)
        {
            if (!Director.ClearLastLevel() && challengeDay != today)
            {
                Director.SetDailyChallenge();
                SetDailyChallengeIcon();
                challengeActive = true;
                // The popup is shown only if the current scene has a LevelSceneHandler.
                var levelScene = Scene.CurrentScene().GetComponent<LevelSceneHandler>();
                if (levelScene != null)
                {
                    levelScene.ShowDailyChallengePopup();
                }
            }
        }
    }

    /// <summary>
    /// Slides right items 10 units right and left items 10 units left over 0.5 s. hideTime is reset
    /// on every call, even when the items are already hidden, so they stay out only while callers
    /// keep calling this within 0.1 s.
    /// </summary>
    public void HideOverlay()
    {
        hideTime = 0f;
        if (!this.isHide)
        {
            this.isHide = true;
            if (this.seq != null)
            {
                HOTween.Kill(this.seq);
            }
            this.seq = new Sequence(new SequenceParms().OnComplete(delegate ()
            {
            }));
            int i = 0;
            for (int count = rightItem.Length; i < count; i += 1)
            {
                this.seq.Insert(0f,
                    HOTween.To(rightItem[i].transform,
                        0.5f,
                        "localPosition",
                        this.orgRightItemPos[i] + new Vector3(10f, 0f, 0f)));
            }
            int j = 0;
            for (int count = leftItem.Length; j < count; j += 1)
            {
                this.seq.Insert(0f,
                    HOTween.To(leftItem[j].transform,
                        0.5f,
                        "localPosition",
                        this.orgLeftItemPos[j] + new Vector3(-10f, 0f, 0f)));
            }
            this.seq.Play();
        }
    }

    /// <summary>
    /// Counts cleared levels by walking the packages in order and stopping at the first locked one.
    /// A cleared package adds all its levels without checking each; other packages are counted
    /// level by level. For example, three 20-level packages where the first is clear, the second
    /// has 7 clear levels and the third is locked give 27.
    /// </summary>
    private int GetClearLevelCount()
    {
        int count = 0;
        for (int i = 0, length = DataContainer<Data.Root>.Data.packages.Length; i < length; i += 1)
        {
            if (!DataContainer<Data.Root>.Data.packages[i].record.locked)
            {
                if (DataContainer<Data.Root>.Data.packages[i].record.isClear)
                {
                    count += DataContainer<Data.Root>.Data.packages[i].levels.Length;
                }
                else
                {
                    for (int j = 0; j < DataContainer<Data.Root>.Data.packages[i].levels.Length; j++)
                    {
                        if (DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear)
                        {
                            count += 1;
                        }
                    }
                }
            }
            else
            {
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// On resume (isPause false), once the challenge level is clear, this repeats Update's hour
    /// checks, because the hour may have changed during the pause. Any challenge loop is killed
    /// before the restart so that SetDailyChallengeIcon builds a fresh one.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause ||
            !DataContainer<Data.Root>.Data.packages[1].levels[19].record.isClear)
            return;
        var now = DateTime.Now;
        if (now.Hour != 0 &&
            !Director.ClearLastLevel())
        {
            var challengeDay = PlayerPrefs.GetString("CHALLENGE_DAY", "");
            var today = DateTime.Today.ToString("yyyy/MM/dd");
            if (challengeDay != today)
            {
                aniChallenge.StopAnimation();
                if (challengeSeq != null)
                {
                    HOTween.Kill(challengeSeq);
                    challengeSeq = null;
                }
                Director.SetDailyChallenge();
                SetDailyChallengeIcon();
                challengeActive = true;
                var levelScene = Scene.CurrentScene().GetComponent<LevelSceneHandler>();
                if (levelScene != null)
                {
                    levelScene.ShowDailyChallengePopup();
                }
            }
        }
        else if (now.Hour == 0 && !Director.ClearLastLevel())
        {
            challenge.SetActive(false);
            challengeActive = false;
        }
    }
}
