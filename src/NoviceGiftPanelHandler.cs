/*
 * Novice gift panel whose only button logs a click event, sets GuidStep to 1, has GamePlayModule
 * grant the guide gift and set its guide step to 0, and then switches to the Endless scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoviceGiftPanelHandler : BaseUI
{
    private Button btn;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.NoviceGiftPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        InitUI();
    }

    private void InitUI()
    {
        btn = Find("Layer_UI/Btn").GetComponent<Button>();
        btn.onClick.AddListener(OnClickGetAndEnter);
    }

    protected override void OnStart()
    {
        base.OnStart();
    }


    // 点击领取并进入游戏
    void OnClickGetAndEnter()
    {
        MessageManager.Instance.ReqClickEvent((int)GameDot.NewPlayerLiBao);
        Debug.Log("------------> 领取并进入游戏");
        AppConst.GuidStep = 1;
        ModuleManager.Instance.Get<GamePlayModule>().GetGuidGift();
        ModuleManager.Instance.Get<GamePlayModule>().SetGuidStep(0);
        GameManager._Instance.ChangeScene(EnumSceneType.Endless, null);
    }
}
