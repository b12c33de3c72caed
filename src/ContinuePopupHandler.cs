/*
 * Runs the out-of-moves popup that offers the player a way to keep playing a level. OnEnterPopup
 * chooses which continue buttons to show from the popup parameter, the current level number and
 * whether a reward video can play. It also subscribes to wallet changes so the coin label stays
 * current, and OnLeavePopup removes that subscription, so the two calls come in pairs. Each button
 * closes the popup through Scene.ClosePopup with a CONTINUEPOPUP_RESULT for the caller: paying
 * coins or the free offer gives ADDFIVEMOVE, a finished reward video gives ADDTHREEMOVE, and
 * declining or escape gives STOP.
 */
using PriveLio;
using TMPro;
using UnityEngine;

public class ContinuePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    /// <summary>
    /// Result handed back through Scene.ClosePopup. GOOD has the same underlying value as
    /// ADDFIVEMOVE, so a switch cannot list both as separate cases.
    /// </summary>
    public enum CONTINUEPOPUP_RESULT
    {
        ADDFIVEMOVE,
        ADDTHREEMOVE,
        STOP,
        GOOD = ADDFIVEMOVE
    }

    [SerializeField]
    private Camera cam;

    [SerializeField]
    private GameObject curtain;

    public TextMeshPro coinCount;
    public GameObject watchAndPlay;
    public GameObject playOn;
    public GameObject playOnFree;
    /// <summary>
    /// Coin cost of a paid continue. OnClickOK compares it with PlayerModel gold before spending
    /// it.
    /// </summary>
    private readonly int itemPrice = 150;

    public void DoDataExchange()
    {
        return;
    }

    public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_outofmoves");
        // The parameter must be a boxed int, or the cast throws. Zero allows the free or video
        // offers; any other value shows only the paid button.
        var res = (int) param;
        SetText();

        if (res == 0)
        {
            // Levels numbered below 30 get the free continue in place of the paid one, and no
            // video offer.
            if (DataContainer<Data.Root>.Data.currentLevel.levelNumber < 30)
            {
                playOn.SetActive(false);
                playOnFree.SetActive(true);
                watchAndPlay.SetActive(false);
            }
            else
            {
                // The paid button stays visible in both branches. Only the video button depends on
                // ad availability, and each outcome is logged as Show or Hide.
                if (RewardVideoAd.IsPossibleToShowVideo())
                {
                    playOn.SetActive(true);
                    playOnFree.SetActive(false);
                    watchAndPlay.SetActive(true);
                    DWATTHelper.logEvent("RewardAds", new object[2]
                    {
                        "ContinuePopup",
                        "Show"
                    });
                }
                else
                {
                    playOn.SetActive(true);
                    playOnFree.SetActive(false);
                    watchAndPlay.SetActive(false);
                    DWATTHelper.logEvent("RewardAds", new object[2]
                    {
                        "ContinuePopup",
                        "Hide"
                    });
                }
            }
        }
        else
        {
            playOn.SetActive(true);
            playOnFree.SetActive(false);
            watchAndPlay.SetActive(false);
        }

        // Must be balanced by the removal in OnLeavePopup, or OnChangedItem keeps refreshing the
        // label after the popup has closed.
        Wallet.itemChangedCallback += OnChangedItem;
    }

    public void OnLeavePopup()
    {
        BMSoundHelper.Play("popup_out");
        Wallet.itemChangedCallback -= OnChangedItem;
    }

    private void OnClickOK()
    {
        BMSoundHelper.Play("common_button");
        // Gold is checked first, so a player short of coins is sent to the shop and the popup
        // stays open. With enough gold, the price is reported to PlayerModel and spent from the
        // Wallet before the popup closes with five extra moves.
        if (Singleton<PlayerModel>.Instance.Gold >= itemPrice)
        {
            Singleton<PlayerModel>.Instance.req_report_gold(itemPrice, true);
            Wallet.Use("coin", itemPrice);
            Scene.ClosePopup("ContinuePopup", CONTINUEPOPUP_RESULT.ADDFIVEMOVE);
        }
        else
        {
            OnClickStore();
        }
    }

    private void OnClickFree()
    {
        BMSoundHelper.Play("common_button");
        Scene.ClosePopup("ContinuePopup", CONTINUEPOPUP_RESULT.ADDFIVEMOVE);
    }

    private void OnClickWatchAndPlay()
    {
        BMSoundHelper.Play("common_button");
        // With no network the video is never requested. An alert is shown, a Fail event is logged,
        // and this popup stays open.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Scene.ShowPopup("AlertPopup");
            DWATTHelper.logEvent("RewardAds", new object[2]
            {
                "ContinuePopup",
                "Fail"
            });
        }
        else
        {
            // The scene stays locked while the ad plays. The callback unlocks it on both success
            // and cancel.
            Scene.Lock();
            DWATTHelper.logEvent("RewardAds", new object[2]
            {
                "ContinuePopup",
                "Impression"
            });
            RewardVideoAd.ShowVideo(delegate(bool result)
            {
                Scene.Unlock();
                // Only a completed video closes the popup, and it grants three moves rather than
                // five. A cancelled video leaves the player on this popup to choose again.
                if (result)
                {
                    DWATTHelper.logEvent("RewardAds", new object[2]
                    {
                        "ContinuePopup",
                        "Receive"
                    });
                    Scene.ClosePopup("ContinuePopup", CONTINUEPOPUP_RESULT.ADDTHREEMOVE);
                }
                else
                {
                    DWATTHelper.logEvent("RewardAds", new object[2]
                    {
                        "ContinuePopup",
                        "Cancel"
                    });
                }
            });
        }
    }

    private void OnClickNo()
    {
        BMSoundHelper.Play("common_button");
        Scene.ClosePopup("ContinuePopup", CONTINUEPOPUP_RESULT.STOP);
    }

    private void OnClickStore()
    {
        BMSoundHelper.Play("common_button");
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
    }

    private void OnChangedItem(InventoryItem item, int count)
    {
        SetText();
    }

    /// <summary>
    /// Formats gold with group separators and shrinks the font as the number grows. For example,
    /// 12345 shows as 12,345 at size 4, 1500 as 1,500 at 4.7, and 150 at 5.6.
    /// </summary>
    private void SetText()
    {
        var gold = Singleton<PlayerModel>.Instance.Gold;
        coinCount.text = string.Format("{0:#,##0}", gold);
        if (gold >= 10000)
        {
            coinCount.fontSize = 4f;
        }
        else if (gold >= 1000)
        {
            coinCount.fontSize = 4.7f;
        }
        else
        {
            coinCount.fontSize = 5.6f;
        }
    }

    /// <summary>
    /// Escape is handled the same way as declining to continue.
    /// </summary>
    private void OnEscape()
    {
        Scene.ClosePopup("ContinuePopup", CONTINUEPOPUP_RESULT.STOP);
    }
}
