/*
 * Panel that shows a reward count as "+N" and lets its button close it only after a four-second
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShowBoxPanel : BaseUI
{
    TextMeshProUGUI count;
    Button btn;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.ShowBoxPanel;
    }
    protected override EnumAnimationType AnimType
    {
        get
        {
            return EnumAnimationType.None;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        count = transform.Find("kaixiang/lihe/G/Text").GetComponent<TextMeshProUGUI>();
        btn = transform.Find("btn").GetComponent<Button>();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // The first parameter is turned into text and parsed as a long; with no parameters,
        // neither the count nor the close listener is set.
        if (uiParams.Length != 0)
        {
            InitCount(long.Parse(uiParams[0].ToString()));
        }
    }

    public void InitCount(long score)
    {
        count.text = string.Format("+{0}", score);
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(4f);
        // Taps during the first four seconds have no listener to run; after that, each tap closes
        // the panel.
        btn.onClick.AddListener(() =>
        {
            CloseUI();
        });
    }
}
