using UnityEngine;

// The "SettingPopup": opened with "Pause" from the play scene, where it offers retry and quit,
// or with "Setting" from the lobby. It closes with a PAUSE_RESULT.
public class SettingPopupHandler : MonoBehaviour, IPopupWnd
{
	public enum PAUSE_RESULT
	{
		CONTINUE, RETRY, QUIT
	}

	public GameObject pauseButtons;

	public void DoDataExchange()
	{
	}

	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in");
		pauseButtons.SetActive("Pause".Equals(param));
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
	}

	void OnClickRetry() { Close(PAUSE_RESULT.RETRY); }

	void OnClickQuit() { Close(PAUSE_RESULT.QUIT); }

	void OnClickClose() { Close(PAUSE_RESULT.CONTINUE); }

	void OnEscape()
	{
		Scene.ClosePopup("SettingPopup", PAUSE_RESULT.CONTINUE);
	}

	void Close(PAUSE_RESULT result)
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("SettingPopup", result);
	}
}
