/*
 * Drives the level-clear popup. OnEnterPopup unpacks the level, score, first-clear flag, edit flag
 * and newly added star count. It works out whether the star-collection bar fills on this clear
 * and, if so, credits the star-box coins right away. It then sets up the gift-box panel and the
 * daily-challenge badge, and starts CoStarAnimation. That coroutine drops the earned stars in,
 * flies the new ones to the bar and, on a full bar, opens the treasure box through
 * CoTresureAnimation, whose buttons end in CoCoinAnimation. The shared isCloseable flag blocks
 * closing and side popups while a reward or tutorial step is still pending.
 */
using System.Collections;
using Data;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// level clear UI
/// </summary>
public class ClearPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	/// <summary>
	/// Passed to the tutorial popup in ShowStarBoxTutorial along with the objects it leaves
	/// clickable.
	/// </summary>
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;
	/// <summary>
	/// Coins for completing the Nth star box, indexed by userStarCount / STAR_COLLECT_COUNT. Once
	/// that index passes the last entry, the weighted random table below is used instead.
	/// </summary>
	private int[] starBoxReward = { 5, 5, 10, 10, 15 };
    private int coinCount;
    public tk2dSprite[] stars;
	public ParticleSystem[] particle1;
	public ParticleSystem[] particle2;
	public TMPro.TextMeshPro score;
	public Text levelNumber;
	public tk2dProgress progress;
	public TMPro.TextMeshPro coinText;
	public Text starText;
	public GameObject box;
	public GameObject top;
	public GameObject topCoinIcon;
	public GameObject[] coins;
	public Animator rewardbox;
	public AnimateScaleUpAndDown aniStarBox;
	public GameObject rewardCoinRoot;
	public GameObject btnDoubleReward;
	public GameObject btnClaim;
	public GameObject btnClaim2;
	public GameObject starBox;
	public GameObject starBoxOpen;
	public TMPro.TextMeshPro rewardCoinText;
	public GameObject starBoxOpenTutorial;
	public GameObject arrow;
	public GameObject arrowImg;
	public GameObject levelClearBox;
	public TMPro.TextMeshPro progressText;
	public tk2dSprite[] collectiongStars;
	public GameObject progressStarPosition;
	public GameObject rewardBoxObj;
	public GameObject bg;
	public TMPro.TextMeshPro rewardText;
	public GameObject smallStarBox;
    public GameObject dailyChallenge;
    public tk2dSprite dailyChallengeIcon;
    public TMPro.TextMeshPro dailyChallengeCount;
    public GameObject dailyChallengeOpen;
    public tk2dProgress dailyChallengeProgress;
    public AnimateScaleUpAndDown aniChallenge;
    public ParticleSystem starParticle;
    public static string closeMessage = null;
    /// <summary>
    /// Weights that add up to 100 and pair by index with starBoxRandomReward: 50% for 5 coins, 30%
    /// for 10, 20% for 15.
    /// </summary>
    private int[] starBoxRandomRange = { 50, 30, 20 };
    private int[] starBoxRandomReward = { 5, 10, 15 };

    private Level level;
    private ScoreInfo scoreInfo;
    private bool isFirstClear;
    /// <summary>
    /// Checked by every close, next, gift-box and daily-challenge click. It is false while a box
    /// reward or tutorial is still to be shown.
    /// </summary>
    private bool isCloseable;
    /// <summary>
    /// True while CoCoinAnimation runs, so a second click on a claim button does not start it
    /// again.
    /// </summary>
    private bool isClaim;
    private bool isEdit;
    private int addedStarCount;
    private bool isShowStarBoxOpenTutorial = false;
    /// <summary>
    /// The bar's target this clear; 100 means a star box was completed. CoTresureAnimation sets it
    /// back to 0 after the box opens.
    /// </summary>
    private float progressPercent = 0;
    private int clearLevelCount;
    /// <summary>
    /// Coins rolled for the completed box. Set only when the bar fills, and reused by the
    /// double-reward button.
    /// </summary>
    private int rewardCoin = 0;

    /// <summary>
    /// Endless wobble on the gift box; must be killed before the popup is reused or hidden.
    /// </summary>
    private Sequence shakeSeq;

    /// <summary>
    /// Stars left over past the completed box, shown on the bar once the box has opened.
    /// </summary>
    private int remainder;

    private Sequence challengeSeq;
    
    public void DoDataExchange() { }

    /// <summary>
    /// param must be an object[] holding Level, ScoreInfo, first-clear bool, edit bool and
    /// added-star int in that order; any other shape throws at the casts below.
    /// </summary>
    public void OnEnterPopup(object param)
    {
        GameManager._Instance.SetTaskUIState(false);
        BMSoundHelper.Play("popup_in");
        // Both sequences loop forever, so tweens left from an earlier showing are killed before
        // the panels are rebuilt.
        if(shakeSeq != null)
        {
            HOTween.Kill(shakeSeq);
            shakeSeq = null;
        }

        if (challengeSeq != null)
        {
            HOTween.Kill(challengeSeq);
            challengeSeq = null;
        }

        // Puts the gift box back at its rest pose, since killing the shake can leave it rotated or
        // lifted.
        starBox.transform.localRotation = Quaternion.Euler(0, 0, 0);
        starBox.transform.localPosition = new Vector3(0.02f, -0.09f, 0);

        object[] args = param as object[];
		level = (Level)args[0];
		scoreInfo = (ScoreInfo)args[1];
		isFirstClear = (bool)args[2];
		isEdit = (bool)args[3];
		addedStarCount = (int)args[4];
        
        // levelNumber is zero-based, so one is added for display.
        levelNumber.text = "第" + (level.levelNumber + 1) + "关";
        score.text = string.Format("{0:#,##0}", scoreInfo.score);

        coinCount = Singleton<PlayerModel>.Instance.Gold;
        
        coinText.text = string.Format("{0:#,##0}", coinCount);

		// Every reward control starts hidden; the coroutines reveal them in order.
		btnDoubleReward.SetActive(false);
		btnClaim.SetActive(false);
        btnClaim2.SetActive(false);
        rewardBoxObj.SetActive(false);
        bg.SetActive(false);
        starParticle.Stop();
        isClaim = false;

		top.SetActive(false);

        for (int i = 0; i < stars.Length; i++)
			stars[i].gameObject.SetActive(false);

		// Exactly five coins are used here and in CoCoinAnimation, so coins needs at least five
		// entries.
		for (int i = 0; i < 5; i++)
			coins[i].SetActive(false);

        for(int i = 0; i < collectiongStars.Length; i++)
        {
            collectiongStars[i].gameObject.SetActive(false);
        }
        
        clearLevelCount = GetClearLevelCount();

        progressPercent = 0;

        // useStarCount is the total the bar last showed, while StarCount() already includes this
        // clear's stars.
        int allStarCount = DataContainer<Data.Root>.Data.userdata.record.useStarCount;
        int userStarCount = DataContainer<Data.Root>.Data.StarCount();
        
        if(addedStarCount != 0)
        {
            // Detects that the new stars push the bar past a full box. With STAR_COLLECT_COUNT 10,
            // 18 shown and 3 added: 8 + 3 = 11 ≥ 10, so the bar is full and remainder = 21 % 10 =
            // 1.
            if((allStarCount % Common.STAR_COLLECT_COUNT) + addedStarCount >= Common.STAR_COLLECT_COUNT)
            {
                progressPercent = 100.0f;
                remainder = (allStarCount + addedStarCount) % Common.STAR_COLLECT_COUNT;
            }
            else
            {
                progressPercent = (userStarCount % Common.STAR_COLLECT_COUNT == 0) ? 100 : ((float)(userStarCount - (allStarCount % Common.STAR_COLLECT_COUNT)) / (float)Common.STAR_COLLECT_COUNT) * 100f;
            }

            
            // The new total is stored before anything animates, so the next popup starts its bar
            // from here. The local allStarCount keeps the old value for the bar's start below.
            DataContainer<Data.Root>.Data.userdata.record.useStarCount = userStarCount;
            DataContainer<Data.Root>.Data.userdata.SaveContext();

            // Edit runs get no reward. The coins are credited here, before the box animation; the
            // claim buttons later only play the coin effect or add the double bonus.
            if (isEdit == false && progressPercent == 100.0f)
            {
                // Stays false until CoCoinAnimation ends.
                isCloseable = false;

                // Counts completed boxes: with 10 per box and 21 stars, index 2 picks 10 coins.
                int index = userStarCount / Common.STAR_COLLECT_COUNT;

                if(index >= starBoxReward.Length)
                {
                    // Integer Random.Range excludes the upper bound, so rand is 0–99. For rand 65,
                    // t goes to 50 (no) and then 80 (yes), giving 10 coins.
                    int rand = Random.Range(0, 100);
                    int t = 0;

                    for (int i = 0; i < starBoxRandomRange.Length; ++i)
                    {
                        t += starBoxRandomRange[i];
                        if (rand < t)
                        {
                            rewardCoin = starBoxRandomReward[i];
                            break;
                        }
                    }
                }
                else
                {
                    rewardCoin = starBoxReward[index];
                }
                PriveLio.Wallet.Gain("coin", rewardCoin, "clear");
                Singleton<PlayerModel>.Instance.req_report_gold(rewardCoin, false);
                PriveLio.Wallet.Save();
            }
            else
            {
                // On the gift-box level's first clear the popup also starts out not closeable.
                if(isFirstClear && level.levelNumber + 1 == Common.REPEAT_REWARD_LEVEL)
                {
                    isCloseable = false;
                }
                else
                {
                    isCloseable = true;
                }
            }
        }
        else
        {
            // No new stars means no bar animation, so the popup can close at once.
            isCloseable = true;
        }

        // The bar starts from the old remainder: 18 shown with 10 per box gives 80% and "8/10".
        progress.Percent = ((allStarCount % Common.STAR_COLLECT_COUNT) / (float)Common.STAR_COLLECT_COUNT) * 100f;
        progressText.text = string.Format("{0}/{1}", allStarCount % Common.STAR_COLLECT_COUNT, Common.STAR_COLLECT_COUNT);

        if(progress.Percent == 100)
        {
            progress.Percent = 0;
        }

        // Reset before SetLevelClearBox may set it again, and CoStarAnimation reads it only after
        // its waits.
        isShowStarBoxOpenTutorial = false;
        
        SetLevelClearBox();
        StartCoroutine(CoStarAnimation());
        SetDailyChallenge();
        
    }

    /// <summary>
    /// Kills both endless sequences so they do not keep running on the hidden popup.
    /// </summary>
    public void OnLeavePopup()
    {
        GameManager._Instance.SetTaskUIState(true);
        BMSoundHelper.Play("popup_out");
        if (shakeSeq != null)
        {
            HOTween.Kill(shakeSeq);
            shakeSeq = null;
        }

        if (challengeSeq != null)
        {
            HOTween.Kill(challengeSeq);
            challengeSeq = null;
        }
    }

    /// <summary>
    /// Shows the daily-challenge badge. It is called again when the challenge popup closes, so it
    /// can rebuild or tear down the wobble.
    /// </summary>
    private void SetDailyChallenge()
    {
        if(Director.IsDailyChallengeTime() && Director.IsCountingDailyChallenge())
        {
            // Reward already taken for today, so the badge and its animation are removed.
            if(Director.GetDailyChallengeReward())
            {
                aniChallenge.StopAnimation();
                if (challengeSeq != null)
                {
                    HOTween.Kill(challengeSeq);
                    challengeSeq = null;
                }
                dailyChallenge.SetActive(false);
            }
            else
            {
                dailyChallenge.SetActive(true);

                // DayOfWeek runs from 0 (Sunday) to 6, so CHALLENGE_ICON_SPRITE and
                // CHALLENGE_TARGET are indexed by these seven values.
                int day = (int)System.DateTime.Today.DayOfWeek;
                dailyChallengeIcon.spriteName = Common.CHALLENGE_ICON_SPRITE[day];

                int currentCount = PlayerPrefs.GetInt("CHALLENGE_REACH_COUNT", 0);

                // Target reached: show the open state and start the wobble instead of the progress
                // count.
                if(currentCount >= Common.CHALLENGE_TARGET[day])
                {
                    dailyChallengeOpen.SetActive(true);
                    
                    aniChallenge.StartAnimation();
                    
                    // Built only once, so repeated calls leave a running sequence alone.
                    if(challengeSeq == null)
                    {
                        // Rotation steps of ±5 degrees every 0.2 s, mixed with two hops of 0.19
                        // and one of 0.09 units, repeated from the start forever.
                        challengeSeq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
                        challengeSeq.Insert(0f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 5f)));
                        challengeSeq.Insert(0.2f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                        challengeSeq.Insert(0.4f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 5f)));
                        challengeSeq.Insert(0.6f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                        challengeSeq.Insert(0.8f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                        challengeSeq.Insert(1f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                        challengeSeq.Insert(1.2f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                        challengeSeq.Insert(1.4f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                        challengeSeq.Insert(1.6f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                        challengeSeq.Insert(1.8f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                        challengeSeq.Insert(2f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));

                        challengeSeq.Insert(0f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                        challengeSeq.Insert(0.2f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                        challengeSeq.Insert(0.6f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                        challengeSeq.Insert(0.8f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                        challengeSeq.Insert(1f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.1f, "localPosition", new Vector3(0f, 0.09f, 0f)));
                        challengeSeq.Insert(1.1f, HOTween.To(dailyChallengeIcon.gameObject.transform, 0.1f, "localPosition", new Vector3(0f, 0f, 0f)));

                        challengeSeq.Play();
                    }
                }
                else
                {
                    // Below target: stop the open-state effects and show count/target on the bar.
                    aniChallenge.StopAnimation();
                    if (challengeSeq != null)
                    {
                        HOTween.Kill(challengeSeq);
                        challengeSeq = null;
                    }
                    dailyChallengeOpen.SetActive(false);
                    dailyChallengeCount.text = string.Format("{0}/{1}", currentCount, Common.CHALLENGE_TARGET[day]);
                    dailyChallengeProgress.Percent = (float)currentCount / (float)Common.CHALLENGE_TARGET[day] * 100.0f;
                }
            }
        }
        else
        {
            dailyChallenge.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up the gift box earned every REPEAT_REWARD_LEVEL cleared levels, choosing between
    /// hidden, openable and waiting states.
    /// </summary>
    private void SetLevelClearBox()
    {
        Vector3 pos = aniStarBox.transform.localPosition;
        // Depth 3 undoes the -15 that ShowStarBoxTutorial2 gives the box to lift it above the
        // tutorial overlay.
        pos.z = 3;
        aniStarBox.transform.localPosition = pos;

        starBoxOpenTutorial.SetActive(false);

        // One past the last level number of the last package. Divided by REPEAT_REWARD_LEVEL, it
        // gives the number of gift boxes the game has; for example 300 / 20 = 15.
        int lastPackageLastLevel = DataContainer<Data.Root>.Data.packages[(DataContainer<Data.Root>.Data.packages.Length-1)].levels[DataContainer<Data.Root>.Data.packages[(DataContainer<Data.Root>.Data.packages.Length - 1)].levels.Length - 1].levelNumber + 1;
        int lastRewardLevel = lastPackageLastLevel / Common.REPEAT_REWARD_LEVEL;
        
        // Integer division: boxes earned by clears versus boxes already taken, counted through
        // GiftLevel.
        int clearCount = GetClearLevelCount() / Common.REPEAT_REWARD_LEVEL;
        int stageLevel = Singleton<PlayerModel>.Instance.GiftLevel / Common.REPEAT_REWARD_LEVEL;

        // Every box already taken, so the panel is hidden and its animation stopped.
        if(stageLevel >= lastRewardLevel)
        {
            levelClearBox.SetActive(false);

            aniStarBox.StopAnimation();
            if (shakeSeq != null)
            {
                HOTween.Kill(shakeSeq);
                shakeSeq = null;
            }
        }
        else
        {
            levelClearBox.SetActive(true);

            // An earned box is waiting to be opened.
            if(clearCount > stageLevel)
            {
                // The first clear that brings the cleared count to exactly REPEAT_REWARD_LEVEL
                // also queues the open-box tutorial.
                if (isFirstClear && clearLevelCount == Common.REPEAT_REWARD_LEVEL)
                {
                    isShowStarBoxOpenTutorial = true;
                }
                    
                starBoxOpen.SetActive(true);
                starText.gameObject.SetActive(false);
                aniStarBox.StartAnimation();
                
                if (shakeSeq == null)
                {
                    shakeSeq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
                    shakeSeq.Insert(0f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 5f)));
                    shakeSeq.Insert(0.2f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                    shakeSeq.Insert(0.4f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 5f)));
                    shakeSeq.Insert(0.6f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                    shakeSeq.Insert(0.8f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                    shakeSeq.Insert(1f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                    shakeSeq.Insert(1.2f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                    shakeSeq.Insert(1.4f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                    shakeSeq.Insert(1.6f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));
                    shakeSeq.Insert(1.8f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, -5f)));
                    shakeSeq.Insert(2f, HOTween.To(starBox.transform, 0.2f, "localRotation", Quaternion.Euler(0f, 0f, 0f)));

                    shakeSeq.Insert(0f, HOTween.To(starBox.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                    shakeSeq.Insert(0.2f, HOTween.To(starBox.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                    shakeSeq.Insert(0.6f, HOTween.To(starBox.transform, 0.2f, "localPosition", new Vector3(0f, 0.19f, 0f)));
                    shakeSeq.Insert(0.8f, HOTween.To(starBox.transform, 0.2f, "localPosition", new Vector3(0f, 0f, 0f)));
                    shakeSeq.Insert(1f, HOTween.To(starBox.transform, 0.1f, "localPosition", new Vector3(0f, 0.09f, 0f)));
                    shakeSeq.Insert(1.1f, HOTween.To(starBox.transform, 0.1f, "localPosition", new Vector3(0f, 0f, 0f)));

                    shakeSeq.Play();
                }
            }
            else
            {
                starBoxOpen.SetActive(false);

                aniStarBox.StopAnimation();

                // The level that earns the next box. With REPEAT_REWARD_LEVEL 20 and clearCount 2,
                // it is 2 * 20 + 20 = 60.
                int nextGiftLevel = (clearCount * Common.REPEAT_REWARD_LEVEL) + Common.REPEAT_REWARD_LEVEL;
                starText.gameObject.SetActive(true);
                starText.text = string.Format("关卡 {0}", nextGiftLevel);

                if (shakeSeq != null)
                {
                    HOTween.Kill(shakeSeq);
                    shakeSeq = null;
                }

                starBox.transform.localRotation = Quaternion.Euler(0, 0, 0);
                starBox.transform.localPosition = new Vector3(0.02f, -0.09f, 0);
            }
        }
    }

    /// <summary>
    /// star animation when level clear popup is opened
    /// </summary>
    private IEnumerator CoStarAnimation()
	{
		// One drop-in start above the screen per star slot; at most three stars are expected.
		Vector3[] startPos = { new Vector3(-1f, 12f, -2f), new Vector3(0f, 12f, -2f), new Vector3(1f, 12f, -2f) };

		yield return new WaitForSeconds(0.4f);

		// Positions every earned star before any is shown, so none flashes at a stale pose.
		for (int i = 0; i < scoreInfo.star; i++)
		{
            stars[i].gameObject.transform.localScale = Vector3.one * 5f;
            stars[i].gameObject.transform.localPosition = startPos[i];
			stars[i].color = new Color(1, 1, 1, 1);
		}

		for (int i = 0; i < scoreInfo.star; i++)
		{
			stars[i].gameObject.SetActive(true);

            // Each star shrinks from scale 5 onto its slot in 0.12 s, then settles to scale 1 with
            // particles.
            HOTween.To(stars[i].gameObject.transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(-0.05f, -0.04f, -2)));
            HOTween.To(stars[i].gameObject.transform, 0.12f, new TweenParms().Prop("localScale", Vector3.one * 0.8f));
            BMSoundHelper.Play(string.Format("clear_star{0}", i + 1));
            
			yield return new WaitForSeconds(0.12f);

            HOTween.To(stars[i].gameObject.transform, 0.05f, new TweenParms().Prop("localScale", Vector3.one));

            particle1[i].Play ();
			particle2[i].Play ();

			yield return new WaitForSeconds(0.1f);
		}
        
        if(addedStarCount != 0)
        {

            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < scoreInfo.star; i++)
            {
                // Only the last addedStarCount stars fly to the bar. With 3 stars and 2 added, i =
                // 1 and 2 fly.
                if (scoreInfo.star - addedStarCount <= i)
                {
                    collectiongStars[i].gameObject.SetActive(true);

                    HOTween.To(stars[i].gameObject.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(-0.05f, 0.08f, -5)));
                    HOTween.To(stars[i].gameObject.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one * 1.1f));

                    yield return new WaitForSeconds(0.2f);

                    HOTween.To(stars[i].gameObject.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one * 0.2f));
                    // Uses world position because the bar's star marker lies under another parent.
                    HOTween.To(stars[i].gameObject.transform, 0.2f, new TweenParms().Prop("position", progressStarPosition.transform.position));

                    yield return new WaitForSeconds(0.2f);
                    starParticle.Play();

                    // Each flying star advances the bar by one star's share.
                    StartCoroutine(CoRewardAnimation2());
                }
            }

            // Reads the total that OnEnterPopup already saved, so this is the new count.
            int allStarCount = DataContainer<Data.Root>.Data.userdata.record.useStarCount;


            // A full box shows N/N here; the leftover count is shown after the box opens.
            if (progressPercent == 100.0f)
            {
                progressText.text = string.Format("{0}/{1}", Common.STAR_COLLECT_COUNT, Common.STAR_COLLECT_COUNT);
            }
            else
            {
                progressText.text = string.Format("{0}/{1}", allStarCount % Common.STAR_COLLECT_COUNT, Common.STAR_COLLECT_COUNT);
            }

            yield return new WaitForSeconds(0.2f);

            // Full bar outside edit mode: reveal the treasure box, which leaves isCloseable false
            // until the coins are claimed.
            if (isEdit == false && progressPercent == 100.0f)
            {
                top.SetActive(true);
                StartCoroutine(CoTresureAnimation());
            }
        }

        // With a box opening, the tutorial waits for CoCoinAnimation; otherwise it is shown now or
        // the popup becomes closeable.
        if(isShowStarBoxOpenTutorial && progressPercent != 100.0f)
        {
            ShowStarBoxTutorial2();
        }
        else if (progressPercent != 100.0f)
        {
            isCloseable = true;
        }
	}

    /// <summary>
    /// reward animation
    /// </summary>
    private IEnumerator CoRewardAnimation()
    {
        // Tweens the bar to the target, then opens the box when it is full.
        HOTween.To(progress, 0.6f, new TweenParms().Prop("Percent", progressPercent));

        yield return new WaitForSeconds(0.6f);

        if (isEdit == false && progressPercent == 100)
        {
            top.SetActive(true);
            StartCoroutine(CoTresureAnimation());
            progress.Percent = 0;
        }
    }

    /// <summary>
    /// Adds one star's worth, 100 / STAR_COLLECT_COUNT percent (10 for 10 stars), on top of the
    /// bar's current value over 0.6 s.
    /// </summary>
    private IEnumerator CoRewardAnimation2()
    {
        BMSoundHelper.Play("clear_star");
        float percent = (1.0f / (float)Common.STAR_COLLECT_COUNT) * 100;
        HOTween.To(progress, 0.6f, new TweenParms().Prop("Percent", progress.Percent + percent));
        yield return new WaitForSeconds(0.6f);
    }

    /// <summary>
    /// Gold already includes the credited reward. After one second the counter counts up to it.
    /// </summary>
    private IEnumerator CoCoinText()
    {
        coinCount = Singleton<PlayerModel>.Instance.Gold;

        yield return new WaitForSeconds(1);

        Director.textMeshEx.IncreaseNumberWithAnimation(coinText, coinCount, 0.5f);
    }

    /// <summary>
    /// Opens the treasure box, shows the coin amount, then chooses the buttons.
    /// </summary>
    public IEnumerator CoTresureAnimation()
    {
        rewardBoxObj.SetActive(true);
        bg.SetActive(true);

        smallStarBox.SetActive(false);

        rewardbox.Play("open");

        BMSoundHelper.Play("clear_gift");

        yield return new WaitForSeconds(0.1f);

        rewardText.text = rewardCoin.ToString();

        yield return new WaitForSeconds(1);

        // Levels with zero-based number below 29 only get the plain claim button.
        if(level.levelNumber < 29)
        {
            btnClaim2.SetActive(true);
        }
        else
        {
            if(RewardVideoAd.IsPossibleToShowVideo())
            {
                btnDoubleReward.SetActive(true);
                DWATTHelper.logEvent("RewardAds", "StarBox", "Show");

                // The plain claim button appears one second after the double-reward offer.
                yield return new WaitForSeconds(1);

                btnClaim.SetActive(true);
            }
            else
            {
                btnClaim2.SetActive(true);
                DWATTHelper.logEvent("RewardAds", "StarBox", "Hide");
            }
        }

        // With the box open, the bar drops to the leftover stars: remainder 1 of 10 shows "1/10"
        // and 10%.
        progressText.text = string.Format("{0}/{1}", remainder, Common.STAR_COLLECT_COUNT);
        progress.Percent = remainder == 0 ? 0 : (remainder / (float)Common.STAR_COLLECT_COUNT) * 100.0f;
        // Cleared so the checks against 100 no longer treat the bar as full.
        progressPercent = 0f;
    }

    /// <summary>
    /// Shared end of both claim paths: flies the coins, hides the box UI and makes the popup
    /// closeable again.
    /// </summary>
    public IEnumerator CoCoinAnimation()
    {
        isClaim = true;

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(CoCoinText());

        Vector3[] path = new Vector3[3];

        // Moves the coins' shared parent to the box, so each coin can start from local zero.
        coins[0].transform.parent.localPosition = new Vector3(0.03f, 6.13f, -4);

        for (int i = 0; i < 5; i++)
		{
			coins[i].SetActive(true);
			coins[i].transform.localPosition = Vector3.zero;

			path[0] = coins[i].transform.position;
			path[2] = topCoinIcon.transform.position;
			// The control point is the midpoint shifted 2 units left, which bends each coin's path
			// toward the top counter.
			path[1] = new Vector3((path[0].x + path[2].x) / 2 - 2, (path[0].y + path[2].y) / 2, path[0].z);

            
			TweenParms tween = new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Curved)).OnComplete(() =>
			{
			});

			HOTween.To(coins[i].transform, 1f, tween);

            yield return new WaitForSeconds(0.1f);

            BMSoundHelper.Play("common_getcoin");
        }

        yield return new WaitForSeconds(1);

		for (int i = 0; i < 5; i++)
			coins[i].SetActive(false);
        
		yield return new WaitForSeconds(0.2f);
		
		btnDoubleReward.SetActive(false);
		btnClaim.SetActive(false);
        btnClaim2.SetActive(false);
        rewardBoxObj.SetActive(false);
        bg.SetActive(false);
        top.SetActive(false);

        // Number of boxes filled so far. On the 2nd and 4th the tutorial is skipped unless
        // isOpendReview is set.
        int clearLevelStarCount = DataContainer<Data.Root>.Data.userdata.record.useStarCount / Common.STAR_COLLECT_COUNT;

        if((clearLevelStarCount != 2 && clearLevelStarCount != 4) || DataContainer<Data.Root>.Data.userdata.record.isOpendReview)
        {
            if(isShowStarBoxOpenTutorial)
            {
                ShowStarBoxTutorial2();
            }
        }

        smallStarBox.SetActive(true);
        
		// Reached after every coin step, so the popup can close and claim buttons respond again.
		isCloseable = true;
		isClaim = false;
	}
	
	/// <summary>
	/// Shows tutorial (1, 10) with only the gift box left clickable, outside edit mode, and then
	/// allows closing.
	/// </summary>
	private void ShowStarBoxTutorial()
    {
		TutorialInfo.Tutorial info = TutorialInfo.GetTutorial(1, 10);

		if (info != null && isEdit == false)
		{
			GameObject[] allowGoes = { starBox.gameObject };

			Scene.ShowPopup("TutorialPopup", new object[] { info, cam, allowGoes }, (result) =>
			{
			});
		}
        
        isCloseable = true;
	}

    /// <summary>
    /// Clearing the flag lets OnClickNext work again; depth -15 lifts the box in front of the
    /// tutorial overlay.
    /// </summary>
    private void ShowStarBoxTutorial2()
    {
        isShowStarBoxOpenTutorial = false;

        Vector3 pos = aniStarBox.transform.localPosition;
        pos.z = -15;
        aniStarBox.transform.localPosition = pos;
        starBoxOpenTutorial.transform.localPosition = pos;
        starBoxOpenTutorial.SetActive(true);

        isCloseable = true;

        arrow.transform.position = new Vector3(aniStarBox.transform.position.x, aniStarBox.transform.position.y , -10);
        arrowImg.transform.localPosition = new Vector3(0, -2.5f, 0);
        // Endless yoyo that bobs the arrow one unit up and down over 0.5 s.
        Sequence seq1 = new Sequence(new SequenceParms().Loops(-1).Id("StartArrowAnimation").Loops(-1, LoopType.Yoyo));
        seq1.Insert(0, HOTween.To(arrowImg.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0, arrowImg.transform.localPosition.y + 1, arrowImg.transform.localPosition.z)).Ease(EaseType.Linear)));
        seq1.Play();
    }

	/// <summary>
	/// Walks the packages in order and stops at the first locked one. A cleared package adds all
	/// its levels; otherwise each cleared level adds one.
	/// </summary>
	private int GetClearLevelCount()
	{
		int count = 0;

		for (int i = 0, length = DataContainer<Data.Root>.Data.packages.Length; i < length; i++)
		{
			if (DataContainer<Data.Root>.Data.packages[i].record.locked == true)
				break;
			else if (DataContainer<Data.Root>.Data.packages[i].record.isClear == true)
				count += DataContainer<Data.Root>.Data.packages[i].levels.Length;
			else
			{
				for (int j = 0, _length = DataContainer<Data.Root>.Data.packages[i].levels.Length; j < _length; j++)
				{
					if (DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear == true)
						count += 1;
				}
			}
		}

		return count;
	}

    /// <summary>
    /// Next also waits for a pending open-box tutorial, which Close does not.
    /// </summary>
    private void OnClickNext()
    {
        if(isCloseable && !isShowStarBoxOpenTutorial)
        {
            BMSoundHelper.Play("common_button");

            if (Scene.IsPopupOpen("ClearPopup"))
            {
                Scene.ClosePopup("ClearPopup", ClearType.Next);
            }
        }
    }

	private void OnClickClose()
	{
        if (isCloseable)
        {
            BMSoundHelper.Play("common_button");
            if (Scene.IsPopupOpen("ClearPopup"))
            {
                Scene.ClosePopup("ClearPopup", ClearType.Close);
            }
        }
    }

	/// <summary>
	/// The base reward was already credited in OnEnterPopup. A watched ad adds twice more, so
	/// rewardCoin * 3 is shown.
	/// </summary>
	private void OnClickDoubleReward()
	{
        if (isClaim == false)
        {
            isCloseable = false;


            BMSoundHelper.Play("common_button");

            // Offline there is no ad, so the plain coin animation runs with no bonus.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                DWATTHelper.logEvent("RewardAds", "StarBox", "Fail");
                StartCoroutine("CoCoinAnimation");
                return;
            }


            // Scene input stays locked until the ad callback unlocks it, whether or not the ad
            // succeeds.
            Scene.Lock();

            DWATTHelper.logEvent("RewardAds", "StarBox", "Impression");

            RewardVideoAd.ShowVideo((result) =>
            {
                Scene.Unlock();

                if (result)
                {
                    DWATTHelper.logEvent("RewardAds", "StarBox", "Receive");
                    rewardCoinText.text = (rewardCoin * 3).ToString();

                    PriveLio.Wallet.Gain("coin", rewardCoin * 2, "clear");
                    Singleton<PlayerModel>.Instance.req_report_gold(rewardCoin * 2, false);
                    PriveLio.Wallet.Save();

                    StartCoroutine("CoCoinAnimation");
                }

                else
                {
                    // A cancelled ad still finishes the claim with the base coins.
                    DWATTHelper.logEvent("RewardAds", "StarBox", "Cancel");
                    StartCoroutine("CoCoinAnimation");
                }
            });
        }
	}

    private void OnClickClaim()
    {
        if (isClaim == false)
        {
            isCloseable = false;

            BMSoundHelper.Play("common_button");

            StartCoroutine("CoCoinAnimation");
        }
    }

    /// <summary>
    /// Opens the reward popup when an earned box is waiting, or the info popup otherwise.
    /// </summary>
    private void OnClickLevelClearBox()
    {
        if(isCloseable)
        {
            int clearCount = GetClearLevelCount() / Common.REPEAT_REWARD_LEVEL;
            int stageLevel = Singleton<PlayerModel>.Instance.GiftLevel / Common.REPEAT_REWARD_LEVEL;

            if (clearCount > stageLevel)
            {
                // After the reward popup, the box state and gold counter are refreshed, since
                // opening the box changes both.
                Scene.ShowPopup("RewardPopup", null, (result) =>
                {
                    SetLevelClearBox();

                    coinCount = Singleton<PlayerModel>.Instance.Gold;
                    coinText.text = string.Format("{0:#,##0}", coinCount);

                    isCloseable = true;
                });
            }
            else
            {
                Scene.ShowPopup("LevelClearBoxPopup", null, null);
            }
            
        }
    }

    private void OnClickDailyChallenge()
    {
        if(isCloseable)
        {
            System.Collections.Generic.Dictionary<string, object> data = new System.Collections.Generic.Dictionary<string, object>();
            
            data.Add("onlyClose", false);
            
            // "ok" is true while the challenge target is not yet reached.
            if(dailyChallengeOpen.activeSelf == false)
            {
                data.Add("ok", true);
            }
            else
            {
                data.Add("ok", false);
            }
            Scene.ShowPopup("DailyChallengePopup", data, a => SetDailyChallenge());
        }
    }

    /// <summary>
    /// Escape is also ignored while the open-box tutorial overlay is visible.
    /// </summary>
    private void OnEscape()
    {
        if (isCloseable && starBoxOpenTutorial.activeSelf == false && Scene.IsPopupOpen("ClearPopup"))
        {
            Scene.ClosePopup("ClearPopup", ClearType.Close);
        }
    }
}
