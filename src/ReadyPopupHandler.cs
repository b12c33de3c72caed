/*
 * Shows the pre-level popup for a Data.Level: opening it hides the task UI, plays a sound, and
 * fills in the level number, mission text, earned stars and a daily-challenge notice. The play
 * button is ignored until OnDidEnterPopup signals the opening effect has finished. Play, close and
 * escape all close the popup with an "isPlay" flag, and OnLeavePopup restores the task UI.
 */
using UnityEngine;
using TBSerializer;

public class ReadyPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField] private Camera cam;
	[SerializeField] private GameObject curtain;

	public GameObject[] stars;
	public UnityEngine.UI.Text mission;
	public UnityEngine.UI.Text levelNumber;
	public GameObject cantChallengeNoti;

	private bool isClickable;

	private Data.Level level;

	// 데이터 바인딩 처리부
	public void DoDataExchange()
	{
	}

	// 팝업 열림 이벤트
	public void OnEnterPopup(object param)
	{
		GameManager._Instance.SetTaskUIState(false);
		BMSoundHelper.Play("popup_in");

		// The param must be a Data.Level, or the cast throws; isClickable is reset so play waits
		// for the opening effect to finish.
		level = (Data.Level)param;
		isClickable = false;

		// levelNumber is zero-based, so 0 is shown as level 1.
		levelNumber.text = "第" + (level.levelNumber + 1) + "关";
		// A spinner level takes priority over rubber ducks; the bubble mission is the fallback
		// when neither applies.
		if (level.isSpinner)
		{
			mission.text = "拯救鸭妈妈";
		}
		else
		{
			if (level.rubberDuckCount > 0)
			{
				mission.text = "拯救橡皮鸭";
			}
			else
			{
				mission.text = "消除泡泡";

			}
		}
		
		// Lights the first starCount stars, e.g. starCount 2 with three stars shows two and hides
		// one.
		for (int i = 0; i < stars.Length; i++)
		{
			if(i < level.record.starCount)
			{
				stars[i].SetActive(true);
			}
			else
			{
				stars[i].SetActive(false);
			}
		}

		// The notice shows only during daily challenge time, with the reward not yet taken, on a
		// level already cleared.
		if(Director.IsDailyChallengeTime() && Director.IsDailyChallengeTime() && !Director.GetDailyChallengeReward() && level.record.isClear)
		{
			cantChallengeNoti.SetActive(true);
		}
		else
		{
			cantChallengeNoti.SetActive(false);
		}

	}

	// 팝업 열림 효과 종료 이벤트
	public void OnDidEnterPopup()
	{
		isClickable = true;
	}

	// 팝업 닫힘 시작 이벤트
	public void OnLeavePopup()
	{
		GameManager._Instance.SetTaskUIState(true);
		BMSoundHelper.Play("popup_out");
	}
	
	private void OnClickPlay()
	{
		if (isClickable)
		{
			BMSoundHelper.Play("common_button");
			// isPlay true asks the popup's closer to start the level; close and escape pass false.
			Scene.ClosePopup("ReadyPopup", new System.Collections.Generic.Dictionary<string, object>()
			{
				 {"isPlay", true }
			});
		}
		
	}

	private void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("ReadyPopup", new System.Collections.Generic.Dictionary<string, object>()
		{
			 {"isPlay", false }
		});
	}

	private void OnEscape()
	{
		Scene.ClosePopup("ReadyPopup", new System.Collections.Generic.Dictionary<string, object>()
		{
			 {"isPlay", false }
		});
	}

	/// <summary>
	/// Tapping the background only dismisses the notice.
	/// </summary>
	private void OnClickBG()
	{
		cantChallengeNoti.SetActive(false);
	}
}
