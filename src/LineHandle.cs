/*
 * Shows the time left on the aiming line and refreshes it about once a second. Settime compares
 * PlayerModel's Linetime with its ServerTime. While time remains it switches the line on in
 * GameManager and shows the countdown; otherwise it switches the line off and shows a purchase
 * label. Clicking opens the shop or the first recharge panel, depending on FristChargeModel.isBuy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LineHandle : BaseUI
{
    Text txt;
    Button btn;
    long endTime;
    float datatime;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.LinePanel;
    }
    protected override EnumAnimationType AnimType
    {
        get
        {
            return EnumAnimationType.None;
        }

    }
    protected override void OnStart()
    {
        base.OnStart();
        txt = transform.Find("Image/Text").GetComponent<Text>();
        btn = transform.Find("Image").GetComponent<Button>();
        btn.onClick.AddListener(Open);
        Settime();
    }
    private void Update()
    {
        datatime += Time.deltaTime;
        // Accumulated deltaTime triggers a refresh once it passes one second, then restarts from
        // zero.
        if (datatime > 1)
        {
            Settime();   
            datatime = 0;
        }

    }
    void Settime()
    {
        endTime = Singleton<PlayerModel>.Instance.Linetime;
        long curendTime = endTime - (long)Singleton<PlayerModel>.Instance.ServerTime;
        if ( curendTime > 0)
        {
            GameManager._Instance.SetPlayLine(true);
            txt.text = ToTimeFormat(curendTime);
        }
        else
        {
            curendTime = 0;
            GameManager._Instance.SetPlayLine(false);
            txt.text = "购买瞄准线";
        }
    }
    void Open()
    {
        if (Singleton<FristChargeModel>.Instance.isBuy == 1)
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
        }
        else
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.FristRechargePanel, 1);
        }
    }
    public string ToTimeFormat(float time)
    {
        int intTime = (int)time;
        // Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05; hours
        // above 99 print with more digits.
        int h = intTime / 3600;
        int m = (intTime % 3600) / 60;
        int s = (intTime % 3600) % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
    }
    private void OnDestroy()
    {
    }
}
