/*
 * Shows a short "ready" ribbon as a level starts, taking the level and its target count from a
 * dictionary param. It picks the mission text, icon and spinner visibility from the level, shows
 * the target, plays a sound, then closes itself after one second.
 */
using UnityEngine;
using System.Collections.Generic;
using TBSerializer;
using TMPro;

public class ReadyRibbonPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField] private Camera cam;
	[SerializeField] private GameObject curtain;
	public UnityEngine.UI.Text mission;
	public TextMeshPro count;
	public tk2dSprite icon;
	public GameObject spinner;

	// 데이터 바인딩 처리부
	public void DoDataExchange()
	{
	}

	// 팝업 열림 이벤트
	public void OnEnterPopup(object _param)
	{
		// Needs a "level" Data.Level and a boxed int "target"; a missing key or wrong type throws.
		Dictionary<string, object> param = (Dictionary<string,object>)_param;
		Data.Level level = (Data.Level)param["level"];
		int target = (int)param["target"];

		// Same choice order as the ready popup: spinner first, then rubber ducks, then bubbles.
		if(level.isSpinner)
		{
			mission.text = "拯救鸭妈妈";
			icon.spriteName = "icon_momduck";
			spinner.SetActive(true);
		}
		else
		{
			if (level.rubberDuckCount > 0)
			{
				mission.text = "拯救橡皮鸭";
				icon.spriteName = "icon_duck";
				spinner.SetActive(false);
			}
			else
			{
				mission.text = "消除泡泡";
				icon.spriteName = "icon_bubbles";
				spinner.SetActive(false);
			}
		}
		

		count.text = target.ToString();

		BMSoundHelper.Play("play_ready");
		StartCoroutine(CoReadyRibbonPopupAnimation());
	}

	// 팝업 닫힘 시작 이벤트
	public void OnLeavePopup()
	{
	}

	private System.Collections.IEnumerator CoReadyRibbonPopupAnimation()
	{
		// WaitForSeconds uses scaled time, so a zero timeScale holds the ribbon open.
		yield return new WaitForSeconds(1f);
		Scene.ClosePopup("ReadyRibbonPopup", null);
	}
}
