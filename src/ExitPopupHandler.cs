/*
 * Exit confirmation popup: it plays sounds on open and close, and closes with QUIT for the OK
 * button and STAY for the close button or escape.
 */
using PriveLio;
using UnityEngine;

public class ExitPopupHandler : MonoBehaviour, IPopupWnd {
	public enum EXIT_RESULT {
		STAY,
		QUIT
	}

	[SerializeField] tk2dCamera cam;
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

	void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("ExitPopup", EXIT_RESULT.STAY);
	}

	void OnClickOk()
	{
		BMSoundHelper.Play("common_button");
        Scene.ClosePopup("ExitPopup", EXIT_RESULT.QUIT);
	}
	/// <summary>
	/// Escape closes without the button sound.
	/// </summary>
	void OnEscape()
	{
		Scene.ClosePopup("ExitPopup", EXIT_RESULT.STAY);
	}
}
