/*
 * Popup that shows the player's unspent stars against a 20-star goal, playing a sound when it
 * opens and when it closes.
 */
using UnityEngine;
using PriveLio.UI;
using Data;

public class StarBoxPopupHandler : MonoBehaviour,IPopupWnd,IHandlerBase
{
	//------------------------------------------------------------------
	[SerializeField]	Camera cam;
	[SerializeField]	GameObject curtain;
	//------------------------------------------------------------------
	public tk2dProgress starProgress;
    public TMPro.TextMeshPro starText;

    public void DoDataExchange()
	{}

	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in", false);
		SetStarBox();
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out", false);
	}
    

    private void SetStarBox()
    {
        var useStarCount = DataContainer<Data.Root>.Data.userdata.record.useStarCount;
        // Unspent stars are the total from StarCount minus those recorded as used. The text shows
        // this full count, while the bar shows only the remainder within the current block of 20:
        // with 45 total and 10 used, the text reads 35/20 and the bar sits at 15 of 20, or 75
        // percent.
        var accumulateStarCount = DataContainer<Data.Root>.Data.StarCount() - useStarCount;
        starText.text = string.Format("{0:#,##0}/20", accumulateStarCount);
        starProgress.Percent = (accumulateStarCount % 20f / 20f) * 100f;
    }

    void OnClickClose()
    {
        BMSoundHelper.Play("common_button", false);
        Scene.ClosePopup("LevelClearBox");
    }

    void OnEscape()
    {
        Scene.ClosePopup("LevelClearBox");
    }
}
