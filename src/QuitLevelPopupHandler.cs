/*
 * Runs the quit-level confirmation popup. On entry it shows today's challenge icon and count. The
 * quit button closes the popup with QUIT, while close, play and Escape close it with STAY.
 */
using System;
using UnityEngine;

public class QuitLevelPopupHandler : MonoBehaviour, IPopupWnd
{
    public enum QUIT_RESULT
    {
        STAY, QUIT
    }

    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;

    public tk2dSprite challengeIcon;
    public TMPro.TextMeshPro challengeCount;

    public void DoDataExchange()
    {
    }

    public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_in");

        // The weekday number (Sunday 0 to Saturday 6) is cast to CHALLENGE_NAME and also used as
        // the index into the icon sprite table.
        Common.CHALLENGE_NAME today = (Common.CHALLENGE_NAME)DateTime.Today.DayOfWeek;
        challengeIcon.spriteName = Common.CHALLENGE_ICON_SPRITE[(int)today];

        int count = 0;

        // These two challenges show a fixed +1. Every other day shows
        // Director.totalChallengeCount.
        if (today == Common.CHALLENGE_NAME.FirstClear || today == Common.CHALLENGE_NAME.Star3)
        {
            count = 1;
        }
        else
        {
            count = Director.totalChallengeCount;
        }

        challengeCount.text = string.Format("+{0}", count);
    }

    public void OnLeavePopup()
    {
        BMSoundHelper.Play("popup_out");
    }

    private void OnClickQuit()
    {
        BMSoundHelper.Play("common_button");

        Scene.ClosePopup("QuitLevelPopup", QUIT_RESULT.QUIT);
    }

    private void OnClickClose()
    {
        BMSoundHelper.Play("common_button");

        Scene.ClosePopup("QuitLevelPopup", QUIT_RESULT.STAY);
    }

    private void OnClickPlay()
    {
        BMSoundHelper.Play("common_button");

        Scene.ClosePopup("QuitLevelPopup", QUIT_RESULT.STAY);
    }

    void OnEscape()
    {
        Scene.ClosePopup("QuitLevelPopup", QUIT_RESULT.STAY);
    }
}
