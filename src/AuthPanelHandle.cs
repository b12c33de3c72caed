/*
 * Popup that asks the player to authorize with Alipay. SetUI takes an item config id as its first
 * parameter and shows that item's icon, loaded from Resources under UI/props. The OK button logs a
 * click event, starts the native Alipay authorization through PlayerModel and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AuthPanelHandle : BaseUI
{
    Button authBtn;
    Image itemIcon;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.AuthPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        authBtn = transform.Find("btn/okBtn").GetComponent<Button>();
        itemIcon = transform.Find("Content/item").GetComponent<Image>();
    }

    protected override void OnStart()
    {
        base.OnStart();
        authBtn.onClick.AddListener(Auth);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        int type = (int)uiParams[0];
        string path = ConfigManager.ItemConfg.dicInfo[type].icon;
        itemIcon.sprite = Resources.Load<Sprite>("UI/props/" + path); 
    }


    void Auth()
    {
        Singleton<MessageManager>.Instance.ReqClickEvent((int)GameDot.AlipayAuth);
        Singleton<PlayerModel>.Instance.SendAlipayAuth();
        CloseUI();
    }

    protected override void OnBtnRelease()
    {
        base.OnBtnRelease();
        // While the guide is active, releasing a button sets the guide to step 5.
        if (AppConst.isGuid)
        {
            AppConst.GuidStep = 5;
        }
    }
}
