/*
 * Level-failed popup: it shows the level number and mission text, and from the rocket-unlock level
 * on it offers a rewarded-video retry when an ad can play; each button closes it with a
 * FAILPOPUP_RESULT.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailPopupHandler : MonoBehaviour, IPopupWnd {
	[SerializeField] Camera cam;
	[SerializeField] GameObject curtain;

	public Text title, mission;
	public GameObject btnRetry;
	public GameObject btnRetry2;

	public void DoDataExchange()
	{

	}

	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in");
		Data.Level level = (Data.Level) param;
		// levelNumber is zero-based, so index 0 displays as level 1.
		title.text = "第 " + (level.levelNumber + 1) + "关";
		if (level.isSpinner)
			mission.text = "拯救鸭妈妈";
		else if (level.rubberDuckCount > 0)
			mission.text = "拯救橡皮鸭";
		else
			mission.text = "消除泡泡";

		// The threshold is unlockRocketItem minus one, set against the zero-based levelNumber; for
		// example, unlockRocketItem 5 makes index 4 the first level to check for an ad.
		int unlockrocketitemlv = Director.unlockRocketItem - 1;

		if (level.levelNumber >= unlockrocketitemlv) {

			if(RewardVideoAd.IsPossibleToShowVideo()) {
				btnRetry.SetActive(false);
				btnRetry2.SetActive(true);

				DWATTHelper.logEvent("RewardAds", "FailPopup", "Show");
			}
			else {
				btnRetry.SetActive(true);
				btnRetry2.SetActive(false);

				DWATTHelper.logEvent("RewardAds", "FailPopup", "Hide");
			}
		}
		else {
			btnRetry.SetActive(true);
			btnRetry2.SetActive(false);
		}
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
	}

	void OnClickRetry()
	{
		BMSoundHelper.Play("common_button");
		if (Scene.IsPopupOpen("FailPopup"))
            Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.RETRY);
	}

	void OnClickRetry2()
	{
		BMSoundHelper.Play("common_button");
		// With no network the ad is skipped and the popup closes as a plain retry.
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			DWATTHelper.logEvent("RewardAds", "FailPopup", "Fail");
			if (Scene.IsPopupOpen("FailPopup"))
				Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.RETRY);
		}
		else
		{
			// Scene stays locked while the video plays; the callback unlocks it first, then closes
			// with ADDROCKET on a completed view or RETRY otherwise.
			Scene.Lock();
			DWATTHelper.logEvent("RewardAds", "FailPopup", "Impression");
			RewardVideoAd.ShowVideo(delegate(bool result)
				{
					Scene.Unlock();

						if(result) {
							DWATTHelper.logEvent("RewardAds", "FailPopup", "Receive");

							if (Scene.IsPopupOpen("FailPopup"))
								Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.ADDROCKET);
						}
						else {
							DWATTHelper.logEvent("RewardAds", "FailPopup", "Cancel");

							if (Scene.IsPopupOpen("FailPopup"))
								Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.RETRY);
						}
				});	
		}
	}

	void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		if (Scene.IsPopupOpen("FailPopup"))
            Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.STOP);
	}
	void OnEscape()
	{
		if (Scene.IsPopupOpen("FailPopup"))
            Scene.ClosePopup("FailPopup", FAILPOPUP_RESULT.STOP);
	}
}
