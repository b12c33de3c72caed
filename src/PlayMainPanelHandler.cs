/*
 * Runs the in-game HUD for the endless mode. It listens on MessageCenter for score, currency,
 * item-grid and guide events. It maps tagged buttons and bomb-grid children by name and routes
 * every click through one switch. Item buttons compare energy with the endless bomb config and
 * then either raise GAME_USE_ITEM or open a purchase tip. A settings grid opens and closes with
 * scale tweens and closes itself after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using C2SSprotoType;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayMainPanelHandler : BaseUI
{
    
    public override EnumUIType GetUIType()
    {
        return EnumUIType.PlayMainPanel;
    }
    protected override EnumAnimationType AnimType
    {
        get
        {
            return EnumAnimationType.None;
        }
    }

    protected override int UIOrder
    {
        get
        {
            return 0;
        }
    }

    private Tweener tweener;
    private Image Icon;
    private Text crystalcount;
    private Text energycount;
    private RectTransform setBtn;

    /// <summary>
    /// Looks up the SetBtn child on first use and caches it; later reads reuse the cached
    /// transform.
    /// </summary>
    public RectTransform SetBtn
    {
        get
        {
            if (setBtn == null)
                setBtn = UnityHelper.GetTheChildComponent<RectTransform>(gameObject, "SetBtn");

            return setBtn;
        }
    }

    private RectTransform BtnGrid;

    private GameObject bombgrid;
    private Text scoretxt;


    GamePlayModule gamePlayModule;

    /// <summary>
    /// Maps object names to button objects; onMainBtnClick switches on those same names, so
    /// renaming a scene object breaks its case.
    /// </summary>
    Dictionary<string, GameObject> btnDic;

    PuzzleCtrl puzzleCtrl;

    private Coroutine co;

    bool isOpenSetBtn;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Each AddListener here has a matching RemoveListener in OnDestroy; keep the two lists in
        // step when adding or removing events.
        MessageCenter.Instance.AddListener("GAME_GET_SCORE", AddScore);
        MessageCenter.Instance.AddListener("GAME_CHANGE_ITEM_GRID", ChangeItemGrid);
		MessageCenter.Instance.AddListener("GAME_EVE_MODE_INFO", InitEndlessInfo);
		MessageCenter.Instance.AddListener("REFRESH_CRYSTAL", RefreshMyCurrency);
        MessageCenter.Instance.AddListener("REFRESH_ENERGY", RefreshMyCurrency);
        
        MessageCenter.Instance.AddListener("GAME_EVER_MODE_SCORE_DRAW", OpenScoreDraw); 

        MessageCenter.Instance.AddListener("GUIDE_TO_USEITEM", GuidUseItem);

        gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();
        btnDic = new Dictionary<string, GameObject>();


        scoretxt = Find("awardBox/Text").GetComponent<Text>();

        crystalcount = Find("Personal/crystal/count").GetComponent<Text>();
        energycount = Find("Personal/energy/count").GetComponent<Text>();

        bombgrid = Find("BottomItem").gameObject;
        // The puzzle controller is found by scene path, so the 3.GameScene hierarchy must exist
        // when this panel awakes; exitbtn reads its state.
        puzzleCtrl = GameObject.Find("3.GameScene").transform.Find("PlayScene/Form/PuzzleCtrl").GetComponent<PuzzleCtrl>();
        RefreshMyCurrency(null);
        InitBombEnergy();
    }

    private void GuidUseItem(Message msg)
    {
        // Same as pressing bomb_1: UseItem(2) reads config key 1.
        UseItem(2);
    }

    private void OpenScoreDraw(Message msg)
    {
        if (msg == null) return;
        var data = (msg["msg"] as S2CSprotoType.send_ever_mode_score_draw.request);
        RefreshScore((int)data.score);
        // Only the first reward with id 1 is applied: its quantity is added to Gold and shown in
        // the box panel, then the loop stops.
        for (int i = 0; i < data.rewards.Count; i++)
        {
            if (data.rewards[i].id == 1)
            {
                PlayerModel.Instance.Gold += (int) data.rewards[i].quantity;
                UIManager.Instance.OpenUI(EnumUIType.ShowBoxPanel, data.rewards[i].quantity);
                break;
            }
        }
    }

    private void RefreshScore(int score)
    {

        scoretxt.text = UIUtil.FormatAmout(score) + "/10万";
    }
    void InitBombEnergy()
    {
        // Child i of bombgrid shows the cost of config key i+1, so children 0 to 3 show keys 1 to
        // 4; this matches UseItem, where bomb_1 calls UseItem(2) and reads key 1.
        for (int i = 0; i < 4; i++)
        {
            bombgrid.transform.Find("bombgrid").GetChild(i).Find("count").GetComponent<Text>().text = ConfigManager.endlessBomb.dicInfo[i + 1].cost.ToString();
        }
    }
    private void ChangeItemGrid(Message msg) {
        // Reshows the item grid that the bomb_5 button hides.
        bombgrid.SetActive(true);
    }
    
    private void RefreshMyCurrency(Message msg)
    {
        crystalcount.text = UIUtil.FormatAmout(PlayerModel.Instance.Crystal);
        energycount.text = UIUtil.FormatAmout(PlayerModel.Instance.Energy);
    }

    void OnDestroy()
    {
        MessageCenter.Instance.RemoveListener("GAME_GET_SCORE", AddScore);
        MessageCenter.Instance.RemoveListener("GAME_CHANGE_ITEM_GRID", ChangeItemGrid);
        MessageCenter.Instance.RemoveListener("GAME_EVE_MODE_INFO", InitEndlessInfo);
        
        MessageCenter.Instance.RemoveListener("REFRESH_CRYSTAL", RefreshMyCurrency);
        MessageCenter.Instance.RemoveListener("REFRESH_ENERGY", RefreshMyCurrency);

        MessageCenter.Instance.RemoveListener("GAME_EVER_MODE_SCORE_DRAW", OpenScoreDraw);
        MessageCenter.Instance.RemoveListener("GUIDE_TO_USEITEM", GuidUseItem);
    }

    void InitEndlessInfo(Message msg)
    {
        if (msg == null) return;
        var rps = msg["msg"] as C2SSprotoType.req_ever_mode_info.response;

        // On code 100000 the score label is refreshed; any other code opens a tip with the mapped
        // error message.
        if (rps.error_code == 100000)
        {
            RefreshScore((int)rps.score);
        }
        else
        {
            UIManager.Instance.OpenUI(EnumUIType.TipPanel, new Tip(ErrorCodeModel.Instance.ErrorMessage(rps.error_code)));
        }
    }

    void AddScore(Message msg)
    {
        if(msg == null) return;
        var rsp = msg["msg"] as C2SSprotoType.req_score_change.response;
        // Other codes are dropped without a tip, and the label keeps its last value.
        if (rsp.error_code == 100000)
        {
            RefreshScore((int)rsp.score);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        
        btnDic.Clear();
        GameObject[] btns = GameObject.FindGameObjectsWithTag("PlayMainBtnTag");

        for (int i = 0; i < btns.Length; i++)
        {
            btnDic[btns[i].name] = btns[i];
        }

        var btngrid = this.transform.Find("BottomItem/bombgrid");

        for (int i = 0; i < btngrid.childCount; i++)
        {
            // Bomb-grid children join the same map and are dispatched by name like the tagged
            // buttons; a later entry with an existing name replaces the earlier one, so only that
            // object gets a handler.
            btnDic[btngrid.GetChild(i).gameObject.name] = btngrid.GetChild(i).gameObject;
        }
        foreach (var item in btnDic.Values)
        {
            var temp = item;
            item.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                onMainBtnClick(temp);
            });
        }

        BtnGrid=UnityHelper.GetTheChildComponent<RectTransform>(gameObject, "BtnGrid");

        SetBtn.GetComponent<Button>().onClick.AddListener(()=>
        {
            SetBtnBack();
        });

        if (AppConst.isGuid)
        {
            UIManager.Instance.OpenUI(EnumUIType.GuideActivityPanel, AppConst.GuidStep != 4,2.5f);
        }
        GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Currency_cryst,Find("Personal/crystal").gameObject);
    }

    void onMainBtnClick(GameObject listener)
    {
        switch (listener.name)
        {
            case "setbtn":
                UIManager.Instance.OpenUI(EnumUIType.SetPanel);

                break;
            case "helpbtn":
                UIManager.Instance.OpenUI(EnumUIType.ActiveRulePanel, RuleType.Endless);
                break;
            case "exitbtn":
                // Leaving is ignored unless the shooter is in Stay, the game is in PLAY and the
                // pump is the idle one; any mismatch returns without changing scene.
                if (puzzleCtrl.shooterState != ShooterState.Stay || puzzleCtrl.State !=GAMESTATE.PLAY || puzzleCtrl.Pump !=puzzleCtrl.idlePump) return;
                GameManager._Instance.ChangeScene(EnumSceneType.Main,null);
                break;
            case "RewardTask":
                UIManager.Instance.OpenUI(EnumUIType.RewardTaskPanel);
                break;
            case "DailyTask":
                UIManager.Instance.OpenUI(EnumUIType.EveryDayTaskPanel);
                break;
            case "PreferenceTask":
                UIManager.Instance.OpenUI(EnumUIType.TurntablePanel);
                break;
            // Button bomb_n calls UseItem(n+1), so bomb_1 to bomb_4 read config keys 1 to 4 and
            // send item_id 1 to 4.
            case "bomb_1":
                UseItem(2);
                break;
            case "bomb_2":
                UseItem(3);
                break;
            case "bomb_3":
                UseItem(4);
                break;
            case "bomb_4":
                UseItem(5);
                break;
            case "bomb_5":
                
                // bomb_5 swaps the item grid for the LowerCenter object under PuzzleCtrl;
                // GAME_CHANGE_ITEM_GRID shows the grid again.
                bombgrid.SetActive(false);
                GameObject.Find("PuzzleCtrl").transform.Find("LowerCenter").gameObject.SetActive(true);
                break;

        }
    }

    void UseItem(int id)
    {
        // The config key and the sent item_id are both id-1; UseItem(3) checks dicInfo[2].cost
        // against Energy and sends item_id 2.
        int index = id - 1;

        // Energy equal to the cost is enough; only a cost strictly above Energy opens the shortage
        // tip.
        if (ConfigManager.endlessBomb.dicInfo[index].cost > PlayerModel.Instance.Energy)
        {
            Tip tip = new Tip();
            tip.cancelText = "确定";
            tip.okText = "立即获取";
            tip.text = "能量不足";
            tip.showCanelBtn = true;

            // ac1 opens the turntable. ac opens the investment panel with ac1 chained. firstac
            // opens the first-recharge panel, chaining ac1 when investment is bought and ac
            // otherwise.
            System.Action ac1 = () =>
            {
                UIManager.Instance.OpenUI(EnumUIType.TurntablePanel);
            };

            System.Action ac = () =>
            {
                UIManager.Instance.OpenUI(EnumUIType.InvestmentPanel,ac1);
            };

            System.Action firstac = () =>
            {
                if (AppConst.isBuyInvest)
                {
                    UIManager.Instance.OpenUI(EnumUIType.FristRechargePanel,0,ac1);
                }
                else
                {
                    UIManager.Instance.OpenUI(EnumUIType.FristRechargePanel, 0, ac); 
                }
            };

            // When IsDefault() is false the OK button runs ac1 directly; when true, isBuy equal to
            // 1 picks ac1 or ac by isBuyInvest, and any other isBuy value runs firstac.
            if (GameManager.IsDefault())
            {
                if (FristChargeModel.Instance.isBuy ==1)
                {
                    if (AppConst.isBuyInvest) 
                    {
                        tip.okAction = () => { ac1(); };
                    }
                    else
                    {
                        tip.okAction = () => { ac(); };
                    }
                }
                else
                {
                    tip.okAction = () =>
                    {
                        firstac();

                    };
                }                
            }
            else
            {
                tip.okAction = () => { ac1(); }; 
            }
            UIManager.Instance.OpenUI(EnumUIType.TipPanel, tip);
        }
        else
        {
            // With enough energy the item use is handed on through GAME_USE_ITEM; no energy is
            // deducted here.
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("item_id", index);
            MessageCenter.Instance.SendMessage("GAME_USE_ITEM", this, null, data);
        }
    }

    void SetBtnBack()
    {
        // Closing squashes the grid to zero height and cancels a pending auto-close; opening
        // scales it back to full size and starts the five-second timer only once that tween
        // completes.
        if(isOpenSetBtn)
        {
            HOTween.To(BtnGrid,0.2f, new TweenParms().Prop("localScale", new Vector3(1,0,1)));
            if (co != null)
            {
                StopCoroutine(co);
                co = null;
            }
        }
        else
        {
            HOTween.To(BtnGrid,0.2f, new TweenParms().Prop("localScale", Vector3.one).OnComplete(new TweenDelegate.TweenCallback(delegate
            {
                co = StartCoroutine(SetBtnDraw_Delay());
            })));
        }
        isOpenSetBtn = !isOpenSetBtn;
    }


    IEnumerator SetBtnDraw_Delay()
    {
        yield return new WaitForSeconds(5f);      
        // Closes only if the grid is still open after five seconds; a manual close stops this
        // coroutine first anyway.
        if (isOpenSetBtn)
        {
           SetBtnBack();
        }

    }

}
