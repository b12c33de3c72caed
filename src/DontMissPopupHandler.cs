/*
 * Handles the "DontMissPopup" dialog. It plays sounds on entry, exit and button presses, and
 * closes the popup with QUIT from the close button or STAY from back and escape.
 */
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.NoticeCenter;
using UnityEngine;

public class DontMissPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	/// <summary>
	/// Result passed to ClosePopup, telling the caller whether to quit or stay.
	/// </summary>
	public enum EXIT_RESULT
	{
		QUIT,
		STAY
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
		Scene.ClosePopup("DontMissPopup", EXIT_RESULT.QUIT);
		
	}
	
	private void OnClickBack()
	{
		
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("DontMissPopup", EXIT_RESULT.STAY);
		
	}
	
	/// <summary>
	/// Escape closes the popup the same way as back, but without the button sound.
	/// </summary>
	private void OnEscape()
	{
		
		Scene.ClosePopup("DontMissPopup", EXIT_RESULT.STAY);
		
	}
}
