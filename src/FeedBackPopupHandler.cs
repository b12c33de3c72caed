/*
 * Feedback popup: mail sends feedback, closes this popup and opens the completion popup; close and
 * escape just close it.
 */
using UnityEngine;
using PriveLio;

public class FeedBackPopupHandler : MonoBehaviour, IPopupWnd
{
	[SerializeField] Camera cam;
	[SerializeField] GameObject curtain;

	public void DoDataExchange()
	{

	}

	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in");
	}
	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
	}
	void OnClickMail()
	{
		BMSoundHelper.Play("common_button");
		SeltaVex.Share.SendFeedback();
		Scene.ClosePopup("FeedBackPopup");
		Scene.ShowPopup("HavingFunCompletePopup");
	}
	void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("FeedBackPopup");
	}
	/// <summary>
	/// Escape closes without the button sound.
	/// </summary>
	void OnEscape()
	{
		Scene.ClosePopup("FeedBackPopup");
	}
}
