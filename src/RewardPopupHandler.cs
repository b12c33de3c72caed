/*
 * Runs a level-clear reward popup. On entry it hides the claim button and coins, shows current
 * gold, picks a coin reward from the player's GiftLevel and plays the box animation, which reveals
 * the claim button a second later. Claiming runs CoCoinAnimation: it credits and saves the coins,
 * advances the level-gift marker, flies five coins along curved paths to the top coin icon while
 * CoCoinText animates the gold counter, then closes the popup. isClaim is set at the start of that
 * sequence and blocks both a second claim and escape-closing.
 */
using PriveLio;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using System.Collections;
using TMPro;
using UnityEngine;

public class RewardPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private GameObject curtain;
    public GameObject topCoinIcon;

    /// <summary>
    /// Both loops index entries 0 to 4, so at least five coins must be assigned.
    /// </summary>
    public GameObject[] coins;

    public Animator levelClearBox;

    public GameObject btnClaim;

    public TextMeshPro coinText;
    public TextMeshPro rewardCoinText;

    bool isClaim; // 골드 여러번 받는 거 방지
    int coinCount;

    int rewardCoin;

    int[] levelClearBoxReward = { 10, 15, 20 };
    /// <summary>
    /// Weights out of 100, paired by index with levelClearBoxRandomReward; they sum to 100, so the
    /// cumulative scan always finds a slot for a draw from Range(0, 100).
    /// </summary>
    int[] levelClearBoxRandomRange = { 50, 30, 20 };
    int[] levelClearBoxRandomReward = { 10, 15, 20 };
    public void DoDataExchange()
    {

    }

    public void OnEnterPopup(object param)
    {
        btnClaim.SetActive(false);
        isClaim = false;
        for (int i = 0; i < 5; i++)
        {
            coins[i].SetActive(false);
        }
        
        SetText();
        int star = Singleton<PlayerModel>.Instance.GiftLevel;

        // GiftLevel up to 20 gives 10, 21 to 40 gives 15, 41 to 50 gives 20; above 50 the reward
        // is drawn at random.
        if(star <= 20)
        {
            rewardCoin = levelClearBoxReward[0];
        }
        else if(star <= 40)
        {
            rewardCoin = levelClearBoxReward[1];
        }
        else if(star <= 50)
        {
            rewardCoin = levelClearBoxReward[2];
        }
        else
        {
            // Cumulative bounds are 50, 80 and 100, so randNum 65 skips the first slot (65 ≥ 50)
            // and stops at the second (65 < 80), giving 15; the odds are 50%, 30% and 20%.
            int randNum = UnityEngine.Random.Range(0, 100);
            int idx = 0;
            for(int i = 0;i< levelClearBoxRandomRange.Length; ++i)
            {
                
                idx += levelClearBoxRandomRange[i];
                if (randNum < idx)
                {
                    
                    rewardCoin = levelClearBoxRandomReward[i];
                    break;
                }
            }
        }
        rewardCoinText.text = rewardCoin.ToString();
        StartCoroutine(CoStarBoxAnimation());
    }

    public void OnLeavePopup()
    {

        BMSoundHelper.Play("popup_out");
    }
    void SetText()
    {
        coinCount = Singleton<PlayerModel>.Instance.Gold;
        coinText.text = string.Format("{0:#,##0}", coinCount);
    }
    IEnumerator CoCoinText()
    {

        // Reads gold after the claim has credited it, then after one second animates coinText over
        // 0.5 seconds toward the new value; SetText had shown the pre-claim amount.
        coinCount = Singleton<PlayerModel>.Instance.Gold;

        yield return new WaitForSeconds(1f);

        Director.textMeshEx.IncreaseNumberWithAnimation(coinText, coinCount, 0.5f);
    }
    public IEnumerator CoCoinAnimation()
    {
        // StartCoroutine runs this body synchronously up to the first yield, so a repeated click
        // already sees isClaim true.
        isClaim = true;
        Wallet.Gain("coin", rewardCoin, "clear");
        Singleton<PlayerModel>.Instance.req_report_gold(rewardCoin);
        Wallet.Save();
        // Rounds GiftLevel down to its block of REPEAT_REWARD_LEVEL and reports the block's last
        // level: with a value of 10 and GiftLevel 23, star is 2, three_tresre is 30, 29 is sent
        // and LevelClearBox is stored as 3.
        int star = Singleton<PlayerModel>.Instance.GiftLevel / Common.REPEAT_REWARD_LEVEL;
        int three_tresre = (star + 1) * Common.REPEAT_REWARD_LEVEL;
        Singleton<PlayerModel>.Instance.req_pass_level_gift(three_tresre - 1);
        PlayerPrefs.SetInt("LevelClearBox", star + 1);
        PlayerPrefs.Save();
        yield return new WaitForSeconds(0.1f);

        // Runs alongside the coin flight, so the counter starts rising about a second in.
        StartCoroutine(CoCoinText());

        
        Vector3[] path = new Vector3[3];
        for (int i = 0; i < 5; i++)
        {
            coins[i].SetActive(true);
            coins[i].transform.localPosition = Vector3.zero;
            path[0] = coins[i].transform.position;
            path[2] = topCoinIcon.transform.position;
            // The midpoint of start and icon, moved 2 units left and kept at the start's z, bends
            // the curve.
            path[1] = new Vector3((path[0].x + path[2].x) / 2 - 2, (path[0].y + path[2].y) / 2, path[0].z);

            TweenParms properties = new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Curved)).OnComplete(
              () =>
              {
                  return;
              }
            );

            HOTween.To(coins[i].transform, 1f, properties);

            // Coins launch 0.1 seconds apart and each flight lasts 1 second.
            yield return new WaitForSeconds(0.1f);
            BMSoundHelper.Play("common_getcoin");
        }

        // Waits out the last tween before the coins are hidden.
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 5; i++)
        {
            coins[i].SetActive(false);
        }

        yield return new WaitForSeconds(0.6f);
        Scene.ClosePopup("RewardPopup");
    }

    public IEnumerator CoStarBoxAnimation()
    {

        levelClearBox.Play("play");
        BMSoundHelper.Play("clear_gift");
        yield return new WaitForSeconds(1f);
        // The claim button appears only after the one-second box animation, so a claim cannot
        // begin before it.
        btnClaim.SetActive(true);
    }

    void OnClickClaim()
    {
        if (!isClaim)
        {
            BMSoundHelper.Play("common_button");
            StartCoroutine("CoCoinAnimation");
        }
    }

    void OnEscape()
    {
        if (!isClaim)
        {
            // Escape closes only before claiming, so the credit-and-fly sequence is not cut short
            // by it.
            Scene.ClosePopup("RewardPopup");
        }
    }
}
