/*
 * Drives the first-recharge panel. Awake binds the title, the price texts and four reward slots
 * once. Start marks the model as opened and fills those slots from FristChargeModel's configured
 * data. The buy button only forwards to the model's purchase request. SetPlayCollider(false) on
 * start and true on destroy bracket the panel's lifetime, and an optional callback passed through
 * SetUI runs when the release button is handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FristRechargeHandler : BaseUI
{
    Button btnBuy;
    Text txtDiscount, txtOriginal,txtName;
    Transform go, ctrlReward;
    Text txtTip;
    List<Text> txtRewardNums = new List<Text>();
    List<Image> imgIcons = new List<Image>();
    public override EnumUIType GetUIType()
    {
        return EnumUIType.FristRechargePanel;
    }
    int isActiveClicl = 1;//关闭时是否会回调活动界面弹登录
    Action ac;//关闭回调

    protected override void OnAwake()
    {
        base.OnAwake();

        btnBuy = transform.Find("btnBuy").GetComponent<Button>();
        txtDiscount = transform.Find("btnBuy/discount/num").GetComponent<Text>();
        txtOriginal = transform.Find("btnBuy/btnBuy/original").GetComponent<Text>();
        txtName = transform.Find("txtTitle").GetComponent<Text>();
        ctrlReward = transform.Find("ctrlReward");
        // Exactly four child slots of ctrlReward are bound. The second slot (index 1) also
        // supplies the corner tip text.
        for (int i = 0; i < 4; i++)
        {
            go = ctrlReward.GetChild(i);
            Text num = go.Find("txtNum").GetComponent<Text>();
            Image icon = go.Find("icon").GetComponent<Image>();
            txtRewardNums.Add(num);
            imgIcons.Add(icon);
            if (i==1)//水晶的角标
            {
                txtTip = go.Find("imgTip/Text").GetComponent<Text>();
            }
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        FristChargeModel.Instance.opened = true;
        Initialize();
    }
    void Initialize()
    {
        btnBuy.onClick.AddListener(OnClickBuy);
        GameManager._Instance.SetPlayCollider(false);
        txtName.text = FristChargeModel.Instance.GetGiftName();
        InitReward();
        InitPrice();
    }

    void InitReward()
    {
        List<RewardProp> rewards = FristChargeModel.Instance.GetRewardInfo();
        // Relies on the reward list holding at most four entries, the size of the bound lists.
        // Slot 3 is then overwritten below, whatever the loop wrote there.
        for (int i = 0; i < rewards.Count; i++)
        {
            txtRewardNums[i].text = rewards[i].quantity.ToString();
            imgIcons[i].sprite = Resources.Load<Sprite>("UI/props/" + rewards[i].icon);
        }
        if (!GameManager.IsDefault())
        {
            txtRewardNums[3].text = "2小时瞄准线";
            imgIcons[3].sprite = Resources.Load<Sprite>("UI/props/icon_mzx_2h");
            txtTip.text = "可兑换一元京东卡";
        }
        else
        {
            txtRewardNums[3].text = "开启任务";
            imgIcons[3].sprite = Resources.Load<Sprite>("UI/props/icon_qyk_02");
            txtTip.text = "可兑换2元支付宝权益卡";
        }
    }
    void InitPrice()
    {
        List<int> priceInfo = FristChargeModel.Instance.GetPriceInfo();
        txtDiscount.text = priceInfo[1].ToString();
        txtOriginal.text = "原价:<size=28>" + priceInfo[0].ToString() + "元</size>";
    }
    /// <summary>
    /// uiParams[0] is unboxed with an int cast, so a caller must pass an int first. An optional
    /// second parameter is kept as the close callback only if it is an Action.
    /// </summary>
    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        isActiveClicl = (int)uiParams[0];
        if (uiParams.Length > 1)
        {
            ac = uiParams[1] as Action;
        }
    }

    protected override void OnBtnRelease()
    {
        base.OnBtnRelease();
        // The callback runs at most once, because it is cleared right after being invoked.
        if (ac != null)
        {
            ac();
        }
        ac = null;
    }


    void OnClickBuy()
    {
        FristChargeModel.Instance.ReqBuyFristCharge();
    }

    public void OnDestroy()
    {
        GameManager._Instance.SetPlayCollider(true);
        EveryDayModel.Instance.ClearData();
    }
}
