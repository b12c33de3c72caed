/*
 * Runs the rate prompt popup. OK opens the store through UncleBill, closes this popup and then
 * shows HavingFunCompletePopup. Close or Escape only closes it.
 */
using UnityEngine;

public class RatePopupHandler : MonoBehaviour, IPopupWnd
{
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

    private void OnClickOk()
    {
        BMSoundHelper.Play("common_button");

        PriveLio.Store.UncleBill.OpenStore(null);

        Scene.ClosePopup("RatePopup");

        Scene.ShowPopup("HavingFunCompletePopup");
    }

    private void OnClickClose()
    {
        BMSoundHelper.Play("common_button");

        Scene.ClosePopup("RatePopup");
    }

    void OnEscape()
    {
        Scene.ClosePopup("RatePopup");
    }
}
