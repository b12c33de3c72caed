/*
 * Runs the lucky spin wheel popup. On opening, it picks a weight table from the coin balance, then
 * either spins the wheel idly when no cooldown is pending or shows a countdown. The stop button
 * makes a weighted choice of one of eight slots, stores it in mForceReward and slows the wheel
 * down to that slot. It then shows the reward and pushes the cooldown saved under SPIN_REWARD_TIME
 * out by 12 hours. Claiming adds the item to the wallet and flies icons to the top bar. After
 * that, it offers one extra spin through a rewarded video or shows the time until the next spin.
 * isGain and isSecondChance limit each claim and each extra spin to once per opening.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using PriveLio;
using PriveLio.Diagnostics;
using SeltaVex;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using TMPro;
using UnityEngine;


using ForceCloseDefine;

public class LuckySpinPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    /// <summary>
    /// isAlarm is static, so its value outlives the popup. It is false while a spin is available
    /// and true after a result or while the cooldown runs.
    /// </summary>
    public static bool isAlarm = true;

    [SerializeField] private Camera cam;
    [SerializeField] private GameObject curtain;
    
    public Transform wheel;

    /// <summary>
    /// _Friction is the exponent of the slow-down curve, and _TotalTime is the spin length in
    /// seconds. A _SpeedUpTime of 0 makes the whole spin a slow-down.
    /// </summary>
    private float _Friction = 2.6f;
    private float _TotalTime = 5f;
    private float _SpeedUpTime = 0f;
    /// <summary>
    /// mForceReward holds the chosen slot, 0 to 7, and -1 when none is chosen. Other methods index
    /// the reward arrays with it.
    /// </summary>
    private int mForceReward = -1;

    public GameObject stopBtn;
    public GameObject claimBtn;
    public GameObject closeBtn;
    public GameObject watchBtn;
    public GameObject okBtn;
    public GameObject rewardRoot;
    public GameObject rewardAni;
    public GameObject againText;
    public GameObject rewardBox;
    
    // 상단 재화
    public GameObject top;
    public tk2dSprite topItemIcon;

    public tk2dSprite[] coins;

    public tk2dSprite itemIcon;

    public TextMeshPro claimText;

    public TextMeshPro itemCount;

    private bool isRewardAniStarted;

    public TextMeshPro timerText;
    public TextMeshPro timerText2;

    public TextMeshPro topItemText;

    private bool isStop;
    private bool isGain;
    private bool isShowAd;
    private Tweener tweener;

    public BoxCollider watchBtnCollider;
    
    public TextMeshPro timerTextClam;

    private bool isSecondChance;

    private System.DateTime rewardTime;

    /// <summary>
    /// Eight slots, 45 degrees apart, match the length of every per-slot array.
    /// </summary>
    const int MAX_COUNT = 8;

    /// <summary>
    /// Row 0 is used below 100 coins and row 1 from 100 up. Both rows add up to 32, so slot 2 in
    /// row 0 has a 7 in 32 chance.
    /// </summary>
    private int[][] probByCoin = new int[][] {
        new int[] { 2, 2, 7, 3, 7, 5, 3, 3 },
        new int[] { 1, 3, 4, 4, 2, 6, 8, 4 },
    };
    private int[] probabilities;
    private int[] itemCounts;
    private string[] itemSpriteNames;
    private string[] itemIds;

    private void OnDisable() {
        if (tweener != null && tweener.destroyed == false) {
            tweener.Kill();
            tweener = null;
        }
    }
    public void DoDataExchange() { }

    /// <summary>
    /// The assert needs a non-null param, which is not otherwise used. SetItem fills the tables
    /// that a later spin reads.
    /// </summary>
    public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_in", isLoop: false);
        
        Debugger.Assert(param != null, "LuckySpinPopup param is null");

        SetItem();
        SetLuckySpinState();

        isSecondChance = false;
    }
    
	public void OnLeavePopup()
    {
        BMSoundHelper.Play("popup_out", isLoop: false);
        
        isRewardAniStarted = false;
    }

    // 해당 확률로 나올 요소를 랜덤으로 설정
    int GetRandomElement(ref int ElementIdx, out float Angle)
    {
        // Returns the slot index and also writes it to ElementIdx, with that slot's angle in
        // Angle.
        int totalProb;
        int origin;
        float unitPerAngle;
        // With no saved key, origin is 0, which always lands on slot 0 because its weight is
        // positive. Once the key exists, even as NONE, the draw is random.
        if(!PlayerPrefs.HasKey("SPIN_REWARD_TIME"))
        {
            origin = 0;
        }
        else
        {
            totalProb = 0;
            
            for (int i = 0; i < MAX_COUNT; i++)
            {
                totalProb += probabilities[i];
            }

            origin = BMTool.Rand(0, totalProb);
        }

        Angle = 0f;

        int cumulativeProb = 0;

        unitPerAngle = 45f;

        // Walks the running total of the weights. For example, in row 0 an origin of 10 passes 2
        // and 4, then stops at 11, giving slot 2 at 90 degrees.
        for (int i = 0; i < probabilities.Length; i++)
        {
            cumulativeProb += probabilities[i];
                
            if (origin < cumulativeProb)
            {
                ElementIdx = i;
                Angle = unitPerAngle * i;

                return i;
            }
        }

        // Reached only if origin is not below the total weight. ElementIdx then keeps its old
        // value and Angle stays 0.
        return 0;
    }

    IEnumerator CoPlay(int TargetElementIdx, float ElementAngle, System.Action callback = null)
    {
        float InitialAngle = wheel.transform.eulerAngles.z;

        // 360~0 형태로 바꾸기
        if (InitialAngle < 0)
        {
            InitialAngle = 360 + InitialAngle;
        }

        // 각도 계산 : 360도 제외 시계방향으로 회전해야 하므로 이렇게 계산
        float totalRotation = Mathf.DeltaAngle(InitialAngle, ElementAngle);
        // DeltaAngle gives the signed shortest difference, at most 180 degrees either way. The
        // added 720 or 360 keeps the turn positive and between 360 and 720 degrees. For example, 0
        // to 90 turns 450, and 100 to 90 turns 710.
        totalRotation = totalRotation < 0 ?
                        totalRotation + 720 :  // 720도
                        totalRotation + 360;   // 360도

        float initialTime = Time.time;
        float centerTime = _SpeedUpTime;

        // UpdateRotation moves the wheel one frame at a time and returns true at the target, after
        // which the callback runs.
        while (!UpdateRotation(InitialAngle, totalRotation, initialTime, centerTime))
        {
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }

    IEnumerator CoStartTimer()
    {
        // Counts down to rewardTime in three labels once per second. TimeSpan.Hours leaves out
        // whole days, which the 12-hour cooldown does not reach.
        System.TimeSpan timeSpan = rewardTime - System.DateTime.Now;

        while (timeSpan.TotalSeconds > 0)
        {
            timeSpan = rewardTime - System.DateTime.Now;

            timerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            timerText2.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            timerTextClam.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

            yield return new WaitForSeconds(1f);
        }
        
        // Once the time has passed, CanSpin inside this call resets the key, so the wheel starts
        // spinning idly again.
        SetLuckySpinState();
    }

    public void StartRound()
    {
        BMSoundHelper.Play("reward_spin", isLoop: false);
        
        stopBtn.SetActive(true);
        claimBtn.SetActive(false);
        float angle = 0;

        // mForceReward is passed by reference, so the chosen slot is stored for the reward, coin
        // and claim steps.
        GetRandomElement(ref mForceReward, out angle);
        
        StartCoroutine(CoPlay(mForceReward, angle, FinishAnimation));
    }

    bool UpdateRotation(float initialAngle, float totalRotation, float initialTime, float speedUpTime) 
    {
        // With _SpeedUpTime at 0, the curve is 1 - (1 - t)^2.6. After 2.5 of 5 seconds, t = 0.5
        // gives about 0.835 of the full turn.
        float normalized = Mathf.Clamp01((Time.time - initialTime) / _TotalTime);
        float speedUp = speedUpTime / _TotalTime;
        float slow = 1f - speedUp;
 
        float newNormalized = (normalized - speedUp) / slow;
        normalized = 1 - Mathf.Pow(1f - newNormalized, _Friction);

        normalized = normalized * slow + speedUp;
        float angle = initialAngle + normalized * totalRotation;
 
        // isStop marks the wheel as within 2 degrees of its target. SetLuckySpinState clears it
        // again.
        if (Mathf.Abs(angle - (initialAngle + totalRotation)) < 2f)
        {
            isStop = true;
        }

        // Within 0.2 degrees, the wheel snaps to the exact target and reports done early.
        // Otherwise it finishes when t clamps to 1.
        if (Mathf.Abs(angle - (initialAngle + totalRotation)) < 0.2f)
        {
            angle = (initialAngle + totalRotation);
            normalized = 1;
        }

        wheel.rotation = Quaternion.Euler( 0, 0, angle); 

        return normalized >= 1; 
    }

    void FinishAnimation()
    {
        // Enables the close collider, so the close button responds once the wheel has stopped.
        isAlarm = true;

        isRewardAniStarted = true;
        closeBtn.GetComponent<BoxCollider>().enabled = true;
        AnimationReward();
    }
    
    void AnimationReward()
    {
        BMSoundHelper.Play("reward_get", isLoop: false);
        
        SetRewardItem();
        HOTween.Kill(rewardAni.transform);

        rewardAni.transform.localScale = Vector3.zero;
        rewardRoot.SetActive(true);

        Sequence seq = new Sequence();
        seq.Append(HOTween.To(rewardAni.transform, 0.3f, new TweenParms()
            .Prop("localScale", new Vector3(1f, 1f, 1f))
            .Ease(EaseType.EaseOutBack)
        ));
        // At 0.8 s the claim button appears. Only the first spin of an opening adds 12 hours to
        // the cooldown, so the extra spin adds none.
        seq.InsertCallback(0.8f, () =>
        {
            claimBtn.SetActive(true);
            if (!isSecondChance)
            {
                // 12시간
                SetSpinTime(12);
            }
        });
        seq.Play();
    }

    IEnumerator CoItemText(string itemId)
    {
        // Runs after Wallet.Gain in CoClosePopup, so this reads the new balance. The label then
        // counts up from the old value written there.
        int wholeCount = PriveLio.Wallet.GetItemCount(itemId);

        yield return new WaitForSeconds(1f);
        
        Director.textMeshEx.IncreaseNumberWithAnimation(topItemText, wholeCount, 0.5f);
    }

    public IEnumerator CoCoinAnimation()
    {
        yield return new WaitForSeconds(0.1f);

        top.SetActive(true);
        
        rewardBox.SetActive(false);

        int effectCount = 5;
        // Even slots are coin rewards and fly five coin icons. Odd slots are single items and fly
        // one copy of their own sprite.
        if (mForceReward % 2 == 0)
        {
            topItemIcon.spriteName = "img_coin_s";
        }
        else
        {
            topItemIcon.spriteName = itemSpriteNames[mForceReward];
            effectCount = 1;
        }

        StartCoroutine(CoItemText(itemIds[mForceReward]));
        
        yield return null;

        Vector3[] path = new Vector3[3];

        // Moves the coin group onto the reward icon, one unit along Vector3.back, so every flight
        // starts there.
        coins[0].transform.parent.localPosition = itemIcon.transform.localPosition + Vector3.back;

        for (int i = 0; i < effectCount; i++)
        {
            coins[i].spriteName = topItemIcon.spriteName;
            coins[i].gameObject.SetActive(true);
            coins[i].transform.localPosition = Vector3.zero;

            path[0] = coins[i].transform.position;
        
            path[2] = topItemIcon.transform.position;
            // The middle point sits halfway along and 3 units to the left, which bends each flight
            // into a curve.
            path[1] = new Vector3((path[0].x+path[2].x)/2f - 3f, (path[0].y+path[2].y)/2f, path[0].z);

            TweenParms parm = new TweenParms()
                .Prop("position", new PlugVector3Path(path, PathType.Curved))
                .OnComplete(() => {
                    
                });

            HOTween.To(coins[i].transform, 1.0f, parm);

            yield return new WaitForSeconds(0.1f);
            
            BMSoundHelper.Play("common_getcoin", isLoop: false);
        }

        // 재화 세팅 후 약 1초간의 재화 모습을 감상합니다.
        yield return new WaitForSeconds(1f);

        // Hides all five coin sprites, whether five or one were shown.
        for (int k = 0; k < 5; k++)
        {
            coins[k].gameObject.SetActive(false);
        }
    }

    void SetRewardItem()
    {
        // Does nothing until a slot has been chosen. The arrays are filled by SetItem.
        if(mForceReward != -1)
        {
            itemIcon.spriteName = itemSpriteNames[mForceReward];
            itemIcon.transform.localPosition = Vector3.zero;
            claimText.transform.localPosition = new Vector3(0, 0.12f, -1);
            itemCount.text = string.Format("{0:#,##0}", itemCounts[mForceReward]);
        }
    }

    bool CanSpin()
    {
        // NONE marks that no cooldown is saved.
        string savedTime = PlayerPrefs.GetString("SPIN_REWARD_TIME", "NONE");

        if(savedTime.Equals("NONE"))
        {
            return true;
        }
        else
        {
            // Parses the saved time. A time still in the future blocks the spin, and a past one is
            // reset to NONE so the next check allows it.
            double remaining = (System.DateTime.Parse(savedTime) - System.DateTime.Now).TotalSeconds;

            if((remaining > 0))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetString("SPIN_REWARD_TIME", "NONE");
                PlayerPrefs.Save();
            }
        }

        return true;
    }

    void SetSpinTime(int hours)
    {
        // With no saved time, the cooldown runs from now. Otherwise the hours are added to the
        // saved time. For example, a claim at 09:00 with no saved time saves 21:00.
        string savedTime = PlayerPrefs.GetString("SPIN_REWARD_TIME", "NONE");

        if(savedTime == "NONE")
        {
            PlayerPrefs.SetString("SPIN_REWARD_TIME", System.DateTime.Now.AddHours(hours).ToString("yyyy/MM/dd HH:mm:ss"));
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SPIN_REWARD_TIME", System.DateTime.Parse(savedTime).AddHours(hours).ToString("yyyy/MM/dd HH:mm:ss"));
            PlayerPrefs.Save();
        }

        // Reloads rewardTime so CoStartTimer counts down to the newly saved time.
        System.DateTime.TryParse(PlayerPrefs.GetString("SPIN_REWARD_TIME"), out rewardTime);
    }

    IEnumerator CoClosePopup(bool isClose = false)
    {
        // isGain makes the reward pay out once per round, even if both claim and close start this
        // coroutine. SetLuckySpinState clears it.
        if(!isGain)
        {
            isGain = true;

            int reward;
            // The amount is the same either way. With isShowAd, only the label is rewritten
            // without thousands separators.
            if(isShowAd)
            {
                reward = itemCounts[mForceReward];

                itemCount.text = string.Format("{0}",  reward);
            }
            else
            {
                reward = itemCounts[mForceReward];
            }

            // The top label shows the balance before the gain, so CoItemText can count up from it.
            topItemText.text = string.Format("{0:#,##0}", PriveLio.Wallet.GetItemCount(itemIds[mForceReward]));

            PriveLio.Wallet.Gain(itemIds[mForceReward], reward, "attend");

            PriveLio.Wallet.Save();

            // Starts the flying icons, which change the top bar 0.1 s later while this coroutine
            // waits.
            StartCoroutine(CoCoinAnimation());
            

            yield return new WaitForSeconds(2.5f);

            isRewardAniStarted = false;

            // The extra spin is offered only when this opening has not used it and a video can be
            // shown. Otherwise the countdown is shown.
            if(!isSecondChance && RewardVideoAd.IsPossibleToShowVideo())
            {
                DWATTHelper.logEvent("RewardAds", "LuckySpin+1", "Show");
                SetSpinOneMore();
            }
            else
            {
                DWATTHelper.logEvent("RewardAds", "LuckySpin+1", "Hide");
                SetNextTimeImage();
            }

            yield return new WaitForSeconds(0.5f);
            
            // Only a claim started from the close button closes the popup, about 3 s after the
            // payout.
            if (isClose == true)
            {
                Scene.ClosePopup("LuckySpinPopup");
            }
        }
    }

    void SetNextTimeImage()
    {
        StartCoroutine(CoStartTimer());
        rewardRoot.SetActive(false);
        claimBtn.SetActive(false);
        againText.SetActive(true);
        watchBtn.SetActive(false);
        okBtn.SetActive(true);
        closeBtn.SetActive(true);
    }

    void SetSpinOneMore()
    {
        rewardRoot.SetActive(false);
        watchBtn.SetActive(true);
        claimBtn.SetActive(false);
        rewardBox.SetActive(true);

        closeBtn.SetActive(true);
    }
    
    void SetItem()
    {
        // At 100 coins or more, row 1 of the weight table is used.
        if(PriveLio.Wallet.GetItemCount("coin") >= 100)
        {
            probabilities = probByCoin[1];
        }
        else
        {
            probabilities = probByCoin[0];
        }

        // These parallel arrays are indexed by slot number. Coins sit on even slots, with 100, 25,
        // 50 and 10 as their counts.
        itemCounts = new int[] { 100, 1, 25, 1, 50, 1, 10, 1 };
        itemSpriteNames = new string[] {"img_coin_2000", "icon_rocket", "img_coin_150", "icon_lightning", "img_coin_900", "icon_rainbow", "img_coin_s", "icon_bomb"};
        itemIds = new string[] { "coin", "rocket", "coin", "lightning", "coin", "rainbow", "coin", "bomb" };
    }

    void SetLuckySpinState(bool canSpin = false)
    {
        // Kills any idle spin first, so a new idle tween is never stacked on an old one.
        if (tweener != null && tweener.destroyed == false)
        {
            tweener.Kill();
            tweener = null;
        }

        // Clears the chosen slot and the per-round flags, which starts a fresh round.
        mForceReward = -1;

        isShowAd = false;

        isGain = false;
        isStop = false;

        top.SetActive(false);
        againText.SetActive(false);
        watchBtn.SetActive(false);
        okBtn.SetActive(false);
        rewardRoot.SetActive(false);
        rewardBox.SetActive(true);

        closeBtn.GetComponent<BoxCollider>().enabled = true;

        for (int i = 0; i < 5; i++)
        {
            coins[i].gameObject.SetActive(false);
        }

        wheel.transform.localRotation = Quaternion.identity;

        // If the key is missing or NONE, TryParse fails and rewardTime becomes DateTime.MinValue.
        System.DateTime.TryParse(PlayerPrefs.GetString("SPIN_REWARD_TIME"), out rewardTime);

        // canSpin is true only after a rewarded video. It starts the idle spin without checking
        // the cooldown.
        if(canSpin == true)
        {
            isAlarm = false;

            stopBtn.SetActive(true);
            claimBtn.SetActive(false);

            // Turns the wheel 360 degrees every 3 seconds with endless restarts, until
            // OnClickStop, the video path or OnDisable kills it.
            TweenParms parm = new TweenParms()
            .Prop("localRotation", new PlugQuaternion(new Vector3(0, 0, 360),EaseType.Linear).Beyond360())
            .Loops(-1, LoopType.Restart);

            tweener = HOTween.To(wheel.transform, 3f, parm);
        }
        else if(CanSpin())
        {
            // No cooldown is pending, so the wheel spins idly and waits for the stop button.
            isAlarm = false;

            stopBtn.SetActive(true);
            claimBtn.SetActive(false);

            TweenParms parm = new TweenParms()
            .Prop("localRotation", new PlugQuaternion(new Vector3(0, 0, 360),EaseType.Linear).Beyond360())
            .Loops(-1, LoopType.Restart);

            tweener = HOTween.To(wheel.transform, 3f, parm);
        }
        // 슬롯 유지
        else
        {
            // While the cooldown runs, the stop button is hidden and the countdown screen is
            // shown.
            isAlarm = true;

            stopBtn.SetActive(false);
            SetNextTimeImage();
        }
    }

    void OnClickStop()
    {
        BMSoundHelper.Play("common_button", isLoop: false);
        if (tweener != null && tweener.destroyed == false)
        {
            tweener.Kill();
            tweener = null;
        }

        StartRound();
        stopBtn.SetActive(false);
        closeBtn.SetActive(false);
    }

    /// <summary>
    /// Closes directly when no reward is on show, or when the result is slot 4. A shown reward is
    /// claimed first through CoClosePopup, which then closes the popup.
    /// </summary>
    void OnClickClose()
    {
        BMSoundHelper.Play("common_button", isLoop: false);
        // 연출 중엔 애초에 버튼이 안눌려야 되며
        if (!isRewardAniStarted || mForceReward == 4)
        {
            // An active watch button means an extra spin is on offer. The popup closes only if the
            // player picks QUIT in DontMissPopup.
            if(watchBtn.activeSelf)
            {
                Scene.ShowPopup("DontMissPopup", null, ptr => {
                    if((DontMissPopupHandler.EXIT_RESULT)ptr == DontMissPopupHandler.EXIT_RESULT.QUIT)
                    {
                        Scene.ClosePopup("LuckySpinPopup");
                    }
                });
            }
            else
            {
                Scene.ClosePopup("LuckySpinPopup");
            }
            
        }
        else
        {
            StartCoroutine(CoClosePopup(true));
        }
    }

    void OnClickClaim()
    {
        BMSoundHelper.Play("common_button", isLoop: false);
        StartCoroutine(CoClaim());
    }

    IEnumerator CoClaim()
    {
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(CoClosePopup());
    }

    void OnClickWatch(tk2dUIItem item)
    {
        BMSoundHelper.Play("common_button", isLoop: false);
        // Without a network connection, the video is not attempted and an alert is shown instead.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Scene.ShowPopup("AlertPopup");
            DWATTHelper.logEvent("RewardAds", "LuckySpin+1", "Fail");
            return;
        }

        // The collider stays off until the video result returns, which blocks repeated taps.
        watchBtnCollider.enabled = false;
        
        Scene.Lock();

        DWATTHelper.logEvent("RewardAds", "LuckySpin+1", "Impression");

        RewardVideoAd.ShowVideo(result => {
            Scene.Unlock();

            if(result == true)
            {
                // Resets the round and starts an idle spin, which is killed right away so
                // StartRound drives the wheel.
                SetLuckySpinState(true);

                if (tweener != null && tweener.destroyed == false)
                {
                    tweener.Kill();
                    tweener = null;
                }
                
                StartRound();
                stopBtn.SetActive(false);
                closeBtn.SetActive(false);
                watchBtn.SetActive(false);

                // Setting isSecondChance stops this spin from adding cooldown hours and from
                // offering another video.
                isSecondChance = true;

                watchBtnCollider.enabled = true;
            }
            else
            {
                DWATTHelper.logEvent("RewardAds", "LuckySpin+1", "Cancel");

                watchBtnCollider.enabled = true;
            }
        });
    }
}
