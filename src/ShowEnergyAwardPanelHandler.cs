/*
 * Shows an energy amount passed to SetUI. After 1.5 seconds, or when the mouse button is pressed,
 * it runs OnBtnRelease, which adds that amount to PlayerModel's Energy.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowEnergyAwardPanelHandler : BaseUI
{
    Coroutine co;
    public TextMeshProUGUI count;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.ShowEnergyAwardPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        count = Find("panel/icon/count").GetComponent<TextMeshProUGUI>();
    }

    protected override void SetUI(params object[] uiParams)
    {
        // The first parameter is shown as is, and OnBtnRelease parses it back with int.Parse, so
        // it must be an integer string.
        base.SetUI();
        if (uiParams.Length != 0)
        {
            string txt=uiParams[0].ToString();
            count.text = txt;
        }

        co = StartCoroutine(CloseThis());
    }

    IEnumerator CloseThis(float f = 1.5f)
    {
        yield return new WaitForSeconds(f);
        OnBtnRelease();
    }
    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // True every frame the button is held; a closing panel gets no more OnUpdate, so this runs once.
        if (Input.GetMouseButton(0))
        {
            if (co != null)
            {
                // The timer is stopped first so that the early path and the timer do not both add
                // the energy.
                StopCoroutine(co);
                co = null;
            }
            OnBtnRelease();
        }
    }
    protected override void OnBtnRelease()
    {
        base.OnBtnRelease();
        Singleton<PlayerModel>.Instance.Energy += int.Parse(count.text);
    }
}
