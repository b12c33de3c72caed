/*
 * Takes a ShopInfo through SetUI and shows its name and price. Once the agreement toggle is on,
 * either pay button sets payType and hands the item to native code as JSON. The panel then closes,
 * and isClick blocks a second payment until SetUI runs again.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class PayHandle : BaseUI
{
    private Text shopName;
    private Text shopPrice;
    private Button wxBtn;
    private Button zfbBtn;
    private Button xieyiBtn;
    private Toggle agreeTog;
    private ShopInfo info;
    bool isClick = false;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.PayPanel;
    }
    protected override void OnAwake()
    {
        shopName = transform.Find("content/ShopName").GetComponent<Text>();
        shopPrice = transform.Find("content/ShopPrice").GetComponent<Text>();
        wxBtn = transform.Find("content/WXBtn").GetComponent<Button>();
        zfbBtn = transform.Find("content/ZFBBtn").GetComponent<Button>();
        agreeTog = transform.Find("content/agree").GetComponent<Toggle>();
        xieyiBtn = transform.Find("content/xieyi").GetComponent<Button>();

    }

    protected override void OnStart()
    {
        base.OnStart();
        wxBtn.onClick.AddListener(WXPay);
        zfbBtn.onClick.AddListener(ZFBPay);
        xieyiBtn.onClick.AddListener(Openxieyi);
    }
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // uiParams[0] must be a ShopInfo; anything else makes info null, and the next line throws.
        info = uiParams[0] as ShopInfo;
        shopName.text = info.name;
        shopPrice.text = "￥" + info.price;
        isClick = false;
    }
    private void WXPay()
    {
        if (IsAgree())
        {
            // WXPay sets payType 1 and ZFBPay sets 2; the whole ShopInfo, including this field, is
            // serialized for HFPay.
            info.payType = 1;
            Pay();
        }
    }
    private void ZFBPay()
    {
        if (IsAgree())
        {
            info.payType = 2;
            Pay();
        }
    }
    
    private void Pay()
    {
        if (isClick)
        {
            return;
        }
        string json = JsonMapper.ToJson(info).ToString();
        GameManager._Instance.NativeBridge.HFPay(json);
        CloseUI();
        isClick = true;
    }
    private bool IsAgree()
    {
        // When the toggle is off, a tip is shown and the pay call is skipped.
        if(!agreeTog.isOn)
        {
            Singleton<UIManager>.Instance.ShowTips("请阅读并同意《充值服务协议》", EnumTipType.Pay_Read);
        }
        return agreeTog.isOn;
    }
    private void Openxieyi()
    {
        // Opens the agreement page in the system browser.
        Application.OpenURL("http://pay.example/recharge/");
    }
}
