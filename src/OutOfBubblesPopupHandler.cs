/*
 * Runs the popup that lets a player continue a level after running out of moves, or quit.
 * OnEnterPopup fills in the daily challenge icon and bonus count and the coin total, and shows the
 * reward-video button only when allowed. It also subscribes to wallet changes, and OnLeavePopup
 * removes that subscription. The player can pay coins for five more moves, watch a video for three
 * more, or quit. Each choice ends in Scene.ClosePopup with an OUT_RESULT value.
 */
using System;
using UnityEngine;
using TMPro;
using PriveLio;
using PriveLio.Diagnostics;

public class OutOfBubblesPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{

  /// <summary>
  /// Coin cost that OnClickPlay checks and deducts for the five-move continue.
  /// </summary>
  int itemPrice = 150;
  public enum OUT_RESULT
  {
    ADDFIVEMOVE,
    ADDTHREEMOVE,
    QUIT,
    /// <summary>
    /// GOOD is an alias with the same underlying value (0) as ADDFIVEMOVE, so the two compare
    /// equal.
    /// </summary>
    GOOD = ADDFIVEMOVE,
  }

  [SerializeField]
  private Camera cam;

  [SerializeField]
  private GameObject curtain;

  public tk2dSprite challengeIcon;
  public TextMeshPro challengeCount;
  public TextMeshPro coinCount;
  public GameObject watchAndPlay;


  public void DoDataExchange()
  {

  }

  // is called when the scene is entered
  public void OnEnterPopup(object param)
  {
    BMSoundHelper.Play("popup_in", false, 1.0f);

    // The cast maps today's DayOfWeek (Sunday is 0, Saturday 6) straight onto a CHALLENGE_NAME by
    // integer value, and the same integer indexes CHALLENGE_ICON_SPRITE.
    Common.CHALLENGE_NAME challengeName = (Common.CHALLENGE_NAME)DateTime.Today.DayOfWeek;
    challengeIcon.spriteName = Common.CHALLENGE_ICON_SPRITE[(int)challengeName];

    int addChallengeCount = 0;
    if (challengeName == Common.CHALLENGE_NAME.FirstClear || challengeName == Common.CHALLENGE_NAME.Star3)
      addChallengeCount = 1;        //첫클리어와 3스타 미션은 보너스로 1추가 
    else
      addChallengeCount = Director.totalChallengeCount;

    challengeCount.text = string.Format("+{0}", addChallengeCount);

    SetText();

    // param must be a boxed int or the unboxing cast throws; the video offer is only considered
    // when it is 1 or less.
    if ((int)param <= 1)
    {
      if (RewardVideoAd.IsPossibleToShowVideo())
      {
        watchAndPlay.SetActive(true);
        DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Show" });
      }
      else
      {
        watchAndPlay.SetActive(false);
        DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Hide" });
      }
    }
    else
    {
      watchAndPlay.SetActive(false);
    }

    // Must stay paired with the removal in OnLeavePopup, otherwise SetText keeps running from
    // wallet changes after the popup has closed.
    Wallet.itemChangedCallback += OnChangedItem;
  }

  public void OnLeavePopup()
  {
    BMSoundHelper.Play("popup_out", false, 1.0f);

    Wallet.itemChangedCallback -= OnChangedItem;
  }

  void OnClickClose()
  {
    BMSoundHelper.Play("common_button", false, 1.0f);

    Scene.ClosePopup("OutOfBubblesPopup", OUT_RESULT.QUIT);
  }

  void OnClickPlay()
  {
    BMSoundHelper.Play("common_button", false, 1.0f);

    // With 200 coins, 150 are deducted and the popup closes with ADDFIVEMOVE; with 100 coins the
    // shop opens and this popup stays open.
    if (Wallet.GetItemCount("coin") >= itemPrice)
    { //돈있으면
      Wallet.Use("coin", itemPrice, null);  //돈 차감
      PlayerModel.Instance.req_report_gold(itemPrice, true);
      Scene.ClosePopup("OutOfBubblesPopup", OUT_RESULT.ADDFIVEMOVE);
    }
    else
    {
      OnClickStore();
    }
  }

  void OnEscape()
  {
    Scene.ClosePopup("OutOfBubblesPopup", OUT_RESULT.QUIT);
  }


  void OnClickStore()
  {
    BMSoundHelper.Play("common_button", false, 1.0f);
    UIManager.Instance.OpenUI(EnumUIType.ShopPanel);
  }

  private void OnChangedItem(InventoryItem item, int count)
  {
    SetText();
  }

  void OnClickWatchAndPlay()
  {
    BMSoundHelper.Play("common_button", false, 1.0f);
    // Offline players get an alert and a Fail event, and no lock is taken.
    if (Application.internetReachability == NetworkReachability.NotReachable)
    {
      Scene.ShowPopup("AlertPopup", null, null);
      DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Fail" });
      return;
    }

    // Input stays locked until the video callback runs; Unlock comes first there, so both success
    // and cancel release it.
    Scene.Lock();
    DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Impression" });
    RewardVideoAd.ShowVideo(delegate (bool result)
    {
      Scene.Unlock();
      if (result)
      {
        DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Receive" });
        Scene.ClosePopup("OutOfBubblesPopup", OUT_RESULT.ADDTHREEMOVE);
      }
      else
      {
        DWATTHelper.logEvent("RewardAds", new object[] { "OutOfBubblesPopup", "Cancel" });
      }

    });

  }


  private void SetText()
  {
    // The displayed amount comes from PlayerModel.Instance.Gold, not from the wallet count that
    // OnClickPlay checks. Font size shrinks with digit count: 12,345 gets 4, 1,500 gets 4.7, 999
    // gets 5.6.
    int coin = PlayerModel.Instance.Gold;
    coinCount.text = string.Format("{0:#,##0}", coin);

    if (coin >= 10000)
    {
      coinCount.fontSize = 4;
    }
    else if (coin >= 1000)
    {
      coinCount.fontSize = 4.7f;
    }
    else
    {
      coinCount.fontSize = 5.6f;
    }
  }

}
