/*
 * Runs the lottery turntable. On awake it fills the wheel slots from the turntable config,
 * subscribes to the roulette info and award replies, and asks the game play module for the current
 * draw count. The one-draw and ten-draw buttons send a request only when enough draws remain and
 * no spin is running. The award reply updates the count and the player's currencies, then either
 * opens the award panel at once or spins the wheel once per reward before opening it. Closing is
 * refused during a spin; otherwise an optional callback from SetUI runs on close.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using C2SSprotoType;
using UnityEngine;
using UnityEngine.UI;

public class TurntablePanelHandler : BaseUI {
    /// <summary>
    /// Filled from the turntable config in InitProps; ShowLotteryAni searches it to find which slot
    /// holds a reward.
    /// </summary>
    private List<Turntable> props = new List<Turntable>();

    /// <summary>
    /// Holds the rewards from the latest award reply, which ShowLotteryAni spins through one by one
    /// before handing the whole list to the award panel.
    /// </summary>
    private List<prop> awardprops = new List<prop>();

    /// <summary>
    /// 规则按钮
    /// </summary>
    private Button tipBtn;

    /// <summary>
    /// 转盘中的道具类表
    /// </summary>
    private Transform turntablegrid;

    /// <summary>
    /// 免费次数
    /// </summary>
    private Text times;

    /// <summary>
    /// 单次抽奖
    /// </summary>
    private Button oneBtn;

    /// <summary>
    /// 十连抽按钮
    /// </summary>
    private Button tenBtn;

    /// <summary>
    /// 免特效开关
    /// </summary>
    private Toggle Toggle;

    /// <summary>
    /// 跳转商铺
    /// </summary>
    private Button jumpShop;

    private GameObject zhuandong_eff;

    /// <summary>
    /// Hidden while the wheel spins and shown again when each spin finishes.
    /// </summary>
    private GameObject xuanzhong_eff;

    /// <summary>
    /// Set to true once the first spin starts and cleared after the last reward's spin completes;
    /// while it is true, new draws and closing are blocked.
    /// </summary>
    private bool isPlayingAni;

    ///抽奖条件达成后界面关闭后的回调
    private System.Action ac;

    private GamePlayModule gamePlayModule;

    public override EnumUIType GetUIType () {
        return EnumUIType.TurntablePanel;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    protected override void OnAwake () {
        base.OnAwake ();
        // This is switched off here and back on in OnDestroy.
        GameManager._Instance.SetPlayCollider (false);

        gamePlayModule = ModuleManager.Instance.Get<GamePlayModule> ();
        tipBtn = UnityHelper.GetTheChildComponent<Button> (this.gameObject, "tipBtn");
        turntablegrid = UnityHelper.GetTheChildComponent<Transform> (this.gameObject, "turntablegrid");
        times = UnityHelper.GetTheChildComponent<Text> (this.gameObject, "times");

        oneBtn = Find("panel/turntable/oneBtn").GetComponent<Button>();
        tenBtn = Find ("panel/turntable/tenBtn").GetComponent<Button> ();
        Toggle = Find("panel/Toggle").GetComponent<Toggle>();
        jumpShop = Find("panel/jumpShop").GetComponent<Button>();

        // The draw counts 1 and 10 are checked against the remaining-draws label before any
        // request is sent.
        oneBtn.onClick.AddListener (() => OnLotteryBtnClick (1));
        tenBtn.onClick.AddListener (() => OnLotteryBtnClick (10));
        jumpShop.onClick.AddListener(() => { Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
            CloseUI();});
        tipBtn.onClick.AddListener (ShowTip);

        zhuandong_eff = Find("panel/zhuandong_effect").gameObject;
        xuanzhong_eff = transform.Find("panel/turntable/Image/xuanzhong_effect").gameObject;
        // The listeners are subscribed before SendTurnTableReq below so the info reply finds its
        // handler; both are removed in OnDestroy.
        Singleton<MessageCenter>.Instance.AddListener("REQ_ACCUM_RECHARGE_ROULETTE_INFO_ACK", OpenPanel);
        Singleton<MessageCenter>.Instance.AddListener ("REQ_ACCUM_RECHARGE_ROULETTE_AWARD_ACK", LotteryResult);

        InitProps ();
        gamePlayModule.SendTurnTableReq();
    }

    private void ShowTip () {
        Singleton<UIManager>.Instance.OpenUI (EnumUIType.ActiveRulePanel, RuleType.Turntable);
    }

    private void OnDestroy () {
        GameManager._Instance.SetPlayCollider (true);
        Singleton<MessageCenter>.Instance.RemoveListener ("REQ_ACCUM_RECHARGE_ROULETTE_INFO_ACK", OpenPanel);
        Singleton<MessageCenter>.Instance.RemoveListener ("REQ_ACCUM_RECHARGE_ROULETTE_AWARD_ACK", LotteryResult);
    }

    private void InitProps () {
        props = ConfigManager.turntable.info;
        for (int i = 0; i < turntablegrid.childCount; i++) {
            // Only children 0 to 8 get an icon and a count, each read from the config entry with
            // the same index, so config entry i must exist for every filled child.
            if (i <= 8) {
                turntablegrid.GetChild (i).transform.Find ("icon").GetComponent<Image> ().sprite = Singleton<ResManager>.Instance.LoadSprite (ConfigManager.turntable.info[i].item_id);
                turntablegrid.GetChild (i).transform.Find ("count").GetComponent<Text> ().text = string.Format ("x{0}", ConfigManager.turntable.info[i].quantity);
            }
        }
    }

    private void LotteryResult (Message msg) {
        req_accum_recharge_roulette_award.response s2cReq = msg["msg"] as req_accum_recharge_roulette_award.response;
        // A reply with any other error code is ignored, so the count and currencies stay as they
        // were.
        if (s2cReq.error_code == 100000) //返回正确
        {
            // The reply's totals replace the displayed count and the player's crystal, gold and
            // energy; the currency strings are parsed as ints.
            times.text = s2cReq.total_count.ToString ();
            Singleton<PlayerModel>.Instance.Crystal = int.Parse(s2cReq.total_crystal);
            Singleton<PlayerModel>.Instance.Gold = int.Parse(s2cReq.total_gold);
            Singleton<PlayerModel>.Instance.Energy = int.Parse(s2cReq.total_energy);
            // With the toggle on, the animation is skipped and all rewards go straight to the
            // award panel.
            if(Toggle.isOn){
                Singleton<UIManager>.Instance.OpenUI (EnumUIType.ShowAwardPanel, s2cReq.rewards,EnumAwardType.c2s);
            }else{
                awardprops = s2cReq.rewards;
                // Starts with the first reward and no delay; each later reward is chained from the
                // completion of the previous tween.
                StartCoroutine(ShowLotteryAni (awardprops[0], 0,0));
            }
        }
    }

    private void OpenPanel (Message msg) {
        req_accum_recharge_roulette_info.response s2cRqg = msg["msg"] as req_accum_recharge_roulette_info.response;
        if (s2cRqg.error_code == 100000) {
            times.text = s2cRqg.total_count.ToString ();
        }
    }

    private void OnLotteryBtnClick (int time) {
        // Example: if the label shows 3, a ten-draw click shows the not-enough-draws tip and sends
        // nothing, while a single draw goes through.
        if (time > int.Parse (times.text)) {
            Singleton<UIManager>.Instance.ShowTips ("抽奖次数不足...", EnumTipType.TurnTable_Times);
            return;
        }
        if (isPlayingAni) {
            Singleton<UIManager>.Instance.ShowTips ("正在抽奖...", EnumTipType.TurnTable_Runing);
            return;
        }
        gamePlayModule.SendLotteryReq (time);
    }

    /// <summary>
    /// The times parameter is the delay in seconds before this spin and hides the label field of
    /// the same name; it is 0 for the first reward and 1 for each one after.
    /// </summary>
    private IEnumerator ShowLotteryAni (prop lis, int num,float times) {
        yield return new WaitForSeconds(times);
        isPlayingAni = true;
        xuanzhong_eff.SetActive (false);
        int iindex = 0;
        // Finds the first config entry whose item id and quantity both match the reward; if none
        // matches, iindex stays 0.
        for (int i = 0; i < props.Count; i++) {
            if (lis.id == props[i].item_id && lis.quantity == props[i].quantity) {
                iindex = i;
                break;
            }
        }
        int realindex = 0;
        // Example: iindex 2 gives realindex 3 and an angle of -742.5 + 135 = -607.5, while iindex
        // 5 gives realindex -2 and an angle of -832.5; each slot step is 45 degrees.
        if (iindex < 4) {
            realindex = iindex + 1;
        } else {
            realindex = iindex - 7;
        }
        
        float angle = -742.5f + 45 * realindex;
        // Tweens the grid's rotation to that absolute angle over 1.5 seconds.
        HOTween.To (turntablegrid, 1.5f, new TweenParms ().Prop ("rotation", new Vector3 (0, 0, angle)).OnComplete
            (() => {
                xuanzhong_eff.SetActive (true);
                // After the last reward's spin, the award panel opens with the whole list and the
                // busy flag clears; otherwise the next reward spins after a one-second wait.
                if (num + 1 >= awardprops.Count) {
                    Singleton<UIManager>.Instance.OpenUI (EnumUIType.ShowAwardPanel, awardprops,EnumAwardType.c2s);
                    isPlayingAni = false;
                } else {
                    StartCoroutine (ShowLotteryAni (awardprops[num + 1], num + 1,1));
                }

            }));
    }

    protected override void SetUI (params object[] uiParams) {
        base.SetUI (uiParams);
        // If the first UI parameter is an Action, it is kept as the close callback; anything else
        // leaves ac null.
        if (uiParams.Length != 0) {
            ac = uiParams[0] as Action;
        }
    }

    protected override void OnBtnRelease () {
        // The callback runs at most once, because ac is cleared before the base close.
        if (isPlayingAni) {
            Singleton<UIManager>.Instance.ShowTips ("正在抽奖...", EnumTipType.TurnTable_Runing);
            return;
        }
        if (ac != null) {
            
            ac();
        }
        ac = null;
        base.OnBtnRelease ();
    }
}
