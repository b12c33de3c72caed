/*
 * Alert popup that plays sounds on entering and leaving. The close button, the OK button and
 * escape all close "AlertPopup"; only the two buttons play a click sound.
 */
using UnityEngine;

public class AlertPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	public enum EXIT_RESULT
	{
		STAY,
		RETRY,
		QUIT
	}

	[SerializeField]
	private tk2dCamera cam;

	[SerializeField]
	private GameObject curtain;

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

	private void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("AlertPopup");
	}

	private void OnClickOk()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("AlertPopup");
	}

	private void OnEscape()
	{
		Scene.ClosePopup("AlertPopup");
	}
}
