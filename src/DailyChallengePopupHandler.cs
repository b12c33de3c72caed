/*
 * Shows the daily challenge popup, whose title, image, description, reward, icon and target all
 * come from Common tables indexed by today's DayOfWeek. OnEnterPopup reads the onlyClose and ok
 * flags from a dictionary parameter, and Init lays out progress from the CHALLENGE_REACH_COUNT
 * pref, choosing which of the Claim, OK and Play buttons to show. Play opens the level after the
 * furthest clear found by GetMaxClearPackage and GetMaxClearLevel. Claim adds the coin reward,
 * records it in PlayerPrefs and plays a coin-flight animation before closing with CLAIM. A
 * coroutine counts down the time left until midnight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using TMPro;
using UnityEngine;

public class DailyChallengePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    public enum CHALLENGEPOPUP_RESULT
    {
        CLAIM,
        PLAY,
        CLOSE
    }

    [SerializeField]
    private Camera cam;

    [SerializeField]
    private GameObject curtain;

    public GameObject top;

    public TextMeshPro coinCount;

    public TextMeshPro title;

    public tk2dSprite missionImg;

    public TextMeshPro missionDesc;

    public TextMeshPro rewardCoin;

    public TextMeshPro progressText;

    public tk2dSprite progressIcon;

    public tk2dProgress progress;

    public GameObject btnPlay;

    public GameObject btnClaim;

    public GameObject btnOK;

    public TextMeshPro timer;

    public tk2dSprite topItemIcon;

    public tk2dSprite[] coins;

    public tk2dSprite rewardIcon;

    public GameObject btnClose;

    /// <summary>
    /// When true, Play just closes the popup with CLOSE rather than starting a level.
    /// </summary>
    private bool onlyClose;
    /// <summary>
    /// When true and the target has not been reached, an OK button is shown in place of Play.
    /// </summary>
    private bool ok;

    /// <summary>
    /// Guards OnClickClaim so that repeated taps during the claim animation start it only once. It
    /// is cleared when that animation closes the popup.
    /// </summary>
    private bool isAnimation;

    public void DoDataExchange()
    {
        return;
    }

    public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_in");
        // The parameter must be a Dictionary with bool values under both keys. A missing key or
        // another value type throws.
        var dictionary = (Dictionary<string, object>) param;
        onlyClose = (bool) dictionary["onlyClose"];
        ok = (bool) dictionary["ok"];

        // Marks that the popup was shown today, and writes and saves only when the flag is not
        // already 1.
        if (PlayerPrefs.GetInt("CHALLENGE_SHOW_TODAY", 0) != 1)
        {
            PlayerPrefs.SetInt("CHALLENGE_SHOW_TODAY", 1);
            PlayerPrefs.Save();
        }

        Init();
    }

    public void OnLeavePopup()
    {
        BMSoundHelper.Play("popup_out");
        return;
    }

    private void Init()
    {
        top.SetActive(false);

        // The cast gives 0 (Sunday) to 6, so each Common challenge table read here needs at least
        // seven entries.
        var dayOfWeek = (int) DateTime.Today.DayOfWeek;
        title.text = Common.CHALENGE_TITLE[dayOfWeek];
        missionImg.spriteName = Common.CHALLENGE_SPRITE[dayOfWeek];
        missionDesc.text = Common.CHALLENGE_DESC[dayOfWeek];
        rewardCoin.text = string.Format("+{0}", Common.CHALLENGE_REWARD[dayOfWeek]);

        var gold = Singleton<PlayerModel>.Instance.Gold;
        coinCount.text = string.Format("{0:#,##0}", gold);
        progressIcon.spriteName = Common.CHALLENGE_PROGRESS_ICON_SPRITE[dayOfWeek];
        btnClaim.SetActive(false);
        btnPlay.SetActive(false);
        btnOK.SetActive(false);

        var reachCount = PlayerPrefs.GetInt("CHALLENGE_REACH_COUNT", 0);

        // Reaching the target clamps the text to target/target and shows Claim while hiding Close.
        // Otherwise the real ratio is shown; for example, 3 of 10 gives 3/10 and 30%.
        if (reachCount >= Common.CHALLENGE_TARGET[dayOfWeek])
        {
            progressText.text = string.Format("{0}/{1}", Common.CHALLENGE_TARGET[dayOfWeek],
                Common.CHALLENGE_TARGET[dayOfWeek]);
            progress.Percent = 100f;
            btnClaim.SetActive(true);
            btnClose.SetActive(false);
        }
        else
        {
            progressText.text = string.Format("{0}/{1}", reachCount, Common.CHALLENGE_TARGET[dayOfWeek]);
            progress.Percent = (float) reachCount / (float) Common.CHALLENGE_TARGET[dayOfWeek] * 100f;
            if (ok)
            {
                btnOK.SetActive(true);
                btnClose.SetActive(true);
            }
            else
            {
                btnPlay.SetActive(true);
                btnClose.SetActive(true);
            }
        }

        isAnimation = false;
        // Started by name. It updates the timer label once a second until midnight.
        StartCoroutine("CoStartTimer");

        // Hides the five coins used by the claim animation, so coins needs at least five elements.
        for (var num = 0; num < 5; num++)
        {
            coins[num].gameObject.SetActive(false);
        }
    }

    private IEnumerator CoStartTimer()
    {
        // Midnight tonight is now minus its time of day plus one day. For example, at 22:30:15 the
        // label reads 01:29:45. The loop ends once the remainder is no longer positive.
        var timeNow = DateTime.Now;
        var tomorrow = timeNow.Subtract(timeNow.TimeOfDay).AddDays(1.0);
        var remain = tomorrow - DateTime.Now;
        while (remain.TotalSeconds > 0.0)
        {
            remain = tomorrow - DateTime.Now;
            timer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", remain.Hours, remain.Minutes, remain.Seconds);
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnClickPlay()
    {
        BMSoundHelper.Play("common_button");

        if (onlyClose)
        {
            Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.CLOSE);
            return;
        }

        // Nothing happens unless the current scene has a LevelSceneHandler.
        var levelSceneHandler = Scene.CurrentScene().GetComponent<LevelSceneHandler>();
        if (levelSceneHandler != null)
        {
            // Picks the level after the furthest clear. If the last cleared level is the package's
            // final one, it moves to level 0 of the next package; otherwise it takes the next
            // level. When no level is cleared, GetMaxClearLevel gives -1, which becomes level 0.
            var num = GetMaxClearPackage();
            var maxClearLevel = GetMaxClearLevel(num);
            if (maxClearLevel >= DataContainer<Data.Root>.Data.packages[num].levels.Length - 1)
            {
                num++;
                maxClearLevel = 0;
            }
            else
            {
                maxClearLevel++;
            }

            levelSceneHandler.OnClickLevel(DataContainer<Data.Root>.Data.packages[num],
                DataContainer<Data.Root>.Data.packages[num].levels[maxClearLevel]);
            Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.PLAY);
        }
    }

    /// <summary>
    /// Walks packages in order and stops at the first one that is locked or whose first level is
    /// not cleared, returning the last package that passed. It returns 0 when even package 0 fails.
    /// </summary>
    private int GetMaxClearPackage()
    {
        var result = 0;
        for (var num = 0; num < DataContainer<Data.Root>.Data.packages.Length; num++)
        {
            if (DataContainer<Data.Root>.Data.packages[num].record.locked ||
                !DataContainer<Data.Root>.Data.packages[num].levels[0].record.isClear)
                break;
            result = num;
        }

        return result;
    }

    /// <summary>
    /// Index of the last level cleared in an unbroken run from the start, or -1 if none is.
    /// </summary>
    private int GetMaxClearLevel(int pack)
    {
        var result = -1;
        for (var num = 0; num < DataContainer<Data.Root>.Data.packages[pack].levels.Length; num++)
        {
            if (!DataContainer<Data.Root>.Data.packages[pack].levels[num].record.isClear) break;
            result = num;
        }

        return result;
    }

    private void OnClickClaim()
    {
        if (!isAnimation)
        {
            BMSoundHelper.Play("common_button");
            isAnimation = true;
            StartCoroutine(CoClaim());
        }
    }

    private void OnClickOK()
    {
        BMSoundHelper.Play("common_button");
        Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.CLOSE);
    }

    private void OnClickClose()
    {
        BMSoundHelper.Play("common_button");
        Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.CLOSE);
    }

    private void OnEscape()
    {
        Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.CLOSE);
    }

    /// <summary>
    /// Adds the day's reward to the wallet and saves it, then sets and saves CHALLENGE_GET_REWARD
    /// before starting the coin animation.
    /// </summary>
    private IEnumerator CoClaim()
    {
        yield return new WaitForSeconds(0.2f);
        var dayOfWeek = (int) DateTime.Today.DayOfWeek;
        Wallet.Gain("coin", Common.CHALLENGE_REWARD[dayOfWeek], "attend");
        Wallet.Save();
        PlayerPrefs.SetInt("CHALLENGE_GET_REWARD", 1);
        PlayerPrefs.Save();
        StartCoroutine(CoCoinAnimation());
    }

    /// <summary>
    /// Five coins fly from the reward icon to the top coin icon, launched 0.1 s apart, along a
    /// three-point linear path whose middle point sits 2 units left of the midpoint. The popup
    /// closes with CLAIM about two seconds after the last launch, and only then is isAnimation
    /// cleared.
    /// </summary>
    public IEnumerator CoCoinAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        top.SetActive(true);
        var effectCount = 5;
        StartCoroutine(CoItemText());
        yield return null;

        var path = new Vector3[3];
        // Puts the coins' shared parent on the reward icon, offset by Vector3.back, so each coin
        // reset to local zero starts there.
        coins[0].transform.parent.localPosition = rewardIcon.transform.localPosition + Vector3.back;

        for (var i = 0; i < effectCount; i++)
        {
            coins[i].gameObject.SetActive(true);
            coins[i].transform.localPosition = Vector3.zero;
            path[0] = coins[i].transform.position;
            path[2] = topItemIcon.transform.position;
            path[1] = new Vector3((path[0].x + path[2].x) / 2f - 2f, (path[0].y + path[2].y) / 2f, path[0].z);
            var parms = new TweenParms()
                .Prop("position", new PlugVector3Path(path, PathType.Linear))
                .OnComplete(() => { });
            HOTween.To(coins[i].transform, 1f, parms);
            yield return new WaitForSeconds(0.1f);
            BMSoundHelper.Play("common_getcoin");
        }

        yield return new WaitForSeconds(1f);
        for (var num = 0; num < 5; num++)
        {
            coins[num].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f);
        Scene.ClosePopup("DailyChallengePopup", CHALLENGEPOPUP_RESULT.CLAIM);
        isAnimation = false;
    }

    private IEnumerator CoItemText()
    {
        // The count read here already includes the reward, because CoClaim adds it before this
        // animation starts. After 1 s the label counts up to it.
        var itemCount = Wallet.GetItemCount("coin");
        yield return new WaitForSeconds(1f);
        Director.textMeshEx.IncreaseNumberWithAnimation(coinCount, itemCount, 0.5f);
    }
}
