/*
 * Shows reward tasks in two tabs backed by RewardTaskModel's alipayRewardTasks and
 * consumeRewardTasks lists, filling rows from a template under scroll/Viewport/Content. On opening
 * it asks the model for task data with UpdateView as the callback, then renders at once from
 * whatever the lists hold. Unlock and claim buttons send model requests whose callbacks render
 * again. While the panel exists it listens for GUIDE_TO_REWARDTASK to drive tutorial steps 4 to 6.
 * In default mode the back button is held until the player is authorised and the guide is not at
 * step 5 or 6.
 */
using System.Collections.Generic;
using C2SSprotoType;
using UnityEngine;
using UnityEngine.UI;

public class RewardTaskHandler : BaseUI
{
    private Button btnAlipayUnSelect;
    private Button btnConsumeUnSelect;
    private GameObject alipaySelect;
    private GameObject consumeSelect;
    private Text txtRemainTime;
    private Button btnRecord;
    private Button btnRule;
    private Transform content;
    private GameObject goItem;
    private GameObject noReward;
    /// <summary>
    /// True selects the alipayRewardTasks tab; ChangeTitle sets it and GetRewardTask reads it.
    /// </summary>
    private bool selectAlipay = true;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.RewardTaskPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        btnAlipayUnSelect = transform.Find("btn_1").GetComponent<Button>();
        btnConsumeUnSelect = transform.Find("btn_2").GetComponent<Button>();
        alipaySelect = transform.Find("btn_1/btnOn").gameObject;
        consumeSelect = transform.Find("btn_2/btnOn").gameObject;
        txtRemainTime = transform.Find("txtRemainTime").GetComponent<Text>();
        noReward = transform.Find("noReward").gameObject;

        btnRecord = transform.Find("btnRecord").GetComponent<Button>();
        btnRule = transform.Find("btnRule").GetComponent<Button>();
        content = transform.Find("scroll/Viewport/Content");
        goItem = content.Find("item").gameObject;

        // Added in OnAwake and removed in OnDestroy, so the model's ReqTaskInfo and
        // GuideActivityPanelHandler.NextStep reach this panel only while it exists.
        Singleton<MessageCenter>.Instance.AddListener("GUIDE_TO_REWARDTASK", GuideStep);
    }

    private void GuideStep(Message msg)
    {
        // Steps 4 and 5 close and reopen the guide panel with (false, 0.5f). After half a second
        // it then shows the current step's overlay without running NextStep's side effects again.
        // Steps other than 4, 5 and 6 are ignored.
        if (AppConst.GuidStep == 4)
        {
            print("新手引导第四步");
            Singleton<UIManager>.Instance.CloseUI(EnumUIType.GuideActivityPanel);
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.5f);
        }
        else if (AppConst.GuidStep == 5)
        {
            Singleton<UIManager>.Instance.CloseUI(EnumUIType.GuideActivityPanel);
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.5f);
            print("新手引导第五步");
        }
        else if (AppConst.GuidStep == 6)
        {
            Guide();
            print("新手引导第六步");
        }
    }

    public void Guide()
    {
        // TaskSort puts id 1 at index 0, so this checks that task when it is present and claims it
        // under id 1. With an empty list or any other state nothing happens.
        if (Singleton<RewardTaskModel>.Instance.alipayRewardTasks.Count > 0 &&
            Singleton<RewardTaskModel>.Instance.alipayRewardTasks[0].status == (long) TaskState.WaitReward)
        {
            OnClickBtn(1, TaskState.WaitReward);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        Initialize();
    }


    private void Initialize()
    {
        // Play input is switched off while the panel is open; OnDestroy switches it back on.
        GameManager._Instance.SetPlayCollider(false);

        // Lets RewardTaskModel.ShowRedDot act.
        Singleton<RewardTaskModel>.Instance.isOpened = true;

        // The request is asynchronous: UpdateView runs again only when the response succeeds,
        // after the lists are filled.
        Singleton<RewardTaskModel>.Instance.ReqTaskInfo(UpdateView);

        btnRecord.onClick.AddListener(OnOpenChangeRecord);
        btnRule.onClick.AddListener(OnOpenActiveRule);
        btnAlipayUnSelect.onClick.AddListener(() => { ChangeTitle(true); });
        btnConsumeUnSelect.onClick.AddListener(() => { ChangeTitle(false); });
        // The template stays hidden here; UpdateView activates each row it fills.
        goItem.SetActive(false);

        // Runs ChangeTitle, which renders once right away from the lists as they stand.
        InitFuncState();
    }

    /// <summary>
    /// 初始化模式状态
    /// </summary>
    private void InitFuncState()
    {
        // Outside default mode the btn_1 tab is hidden, btn_2 moves into its place and the consume
        // tab is selected. In default mode the alipay tab starts selected.
        if (GameManager.IsDefault() == false)
        {
            //非默认模式
            btnAlipayUnSelect.gameObject.SetActive(false);
            btnConsumeUnSelect.transform.localPosition = new Vector3(0f, 274.5f, 0f);
            ChangeTitle(false);
        }
        else
        {
            ChangeTitle(true);
        }
    }

    private void OnOpenChangeRecord()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ChangeRecordPanel);
    }

    private void OnOpenActiveRule()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ActiveRulePanel, RuleType.RewardTask);
    }

    private void ChangeTitle(bool select)
    {
        selectAlipay = select;
        alipaySelect.SetActive(selectAlipay);
        consumeSelect.SetActive(!selectAlipay);

        UpdateView();
    }

    private void UpdateView()
    {
        List<offer_reward_task> taskList = GetRewardTask();
        noReward.SetActive(taskList.Count <= 0);
        // Rows are reused by child index, and new ones are cloned only past the existing children.
        // Because goItem is itself a child of content, it is one of the reused rows. Example: 3
        // tasks and 1 child reuse child 0 and clone 2 rows; 3 tasks and 5 children fill children 0
        // to 2.
        for (int i = 0; i < taskList.Count; i++)
        {
            if (content.childCount >= i + 1)
            {
                CreateItem(taskList[i], content.GetChild(i).gameObject);
            }
            else
            {
                CreateItem(taskList[i]);
            }
        }

        // Children past the task count stay in place but are hidden, ready for reuse on the next
        // render.
        for (int i = taskList.Count; i < content.childCount; i++)
        {
            content.GetChild(i).gameObject.SetActive(false);
        }
    }

    //获取对应类型任务列表
    private List<offer_reward_task> GetRewardTask()
    {
        List<offer_reward_task> rewardTasks = new List<offer_reward_task>();

        // During the guide only the first alipay task is listed, and the consume tab lists none.
        if (AppConst.isGuid)
        {
            if (selectAlipay && Singleton<RewardTaskModel>.Instance.alipayRewardTasks.Count > 0)
            {
                rewardTasks.Add(Singleton<RewardTaskModel>.Instance.alipayRewardTasks[0]);
            }
        }
        else
        {
            // Outside the guide the model's list itself is returned, not a copy.
            rewardTasks = selectAlipay
                ? Singleton<RewardTaskModel>.Instance.alipayRewardTasks
                : Singleton<RewardTaskModel>.Instance.consumeRewardTasks;
        }

        return rewardTasks;
    }


    private void CreateItem(offer_reward_task rewardTask, GameObject go = null)
    {
        GameObject item = null;
        if (go)
        {
            item = go;
        }
        else
        {
            item = Object.Instantiate(goItem);
        }

        // SetParent keeps world position by default, which can change the local scale, so the
        // scale is reset to one below.
        item.transform.SetParent(content);

        var ctrlUnlock = item.transform.Find("ctrlUnlock").gameObject;
        var ctrlLock = item.transform.Find("ctrlLock").gameObject;
        var canvasGroup = ctrlUnlock.GetComponent<CanvasGroup>();
        var txtLock = ctrlLock.transform.Find("txtLock").GetComponent<Text>();

        var icon = ctrlUnlock.transform.Find("icon").GetComponent<Image>();
        var taskName = ctrlUnlock.transform.Find("taskName").GetComponent<Text>();
        var remainNum = ctrlUnlock.transform.Find("remainNum").GetComponent<Text>();
        var unlockTip = ctrlUnlock.transform.Find("unlockTip").GetComponent<Text>();

        var btnGo = ctrlUnlock.transform.Find("btnGo").GetComponent<Button>();
        var txtBtn = btnGo.transform.Find("Text").GetComponent<Text>();
        var btnSpr = btnGo.transform.GetComponent<Image>();

        // Locked rows show the premise text on the lock overlay and dim the unlocked controls to
        // 0.6 alpha. Other states hide the overlay and use full alpha.
        if (rewardTask.status == (long) TaskState.Locked)
        {
            ctrlLock.SetActive(true);
            txtLock.text = Singleton<RewardTaskModel>.Instance.GetTaskPremiseInfo(rewardTask.id);
            canvasGroup.alpha = 0.6f;
        }
        else
        {
            ctrlLock.SetActive(false);
            canvasGroup.alpha = 1f;
        }

        var btnInfo = new string[2];
        // BtnInfo returns the label text and a sprite name that is loaded from under UI/Btn/.
        btnInfo = BtnInfo((TaskState) rewardTask.status);
        txtBtn.text = btnInfo[0];
        btnSpr.sprite = Resources.Load<Sprite>("UI/Btn/" + btnInfo[1]);

        var info = Singleton<RewardTaskModel>.Instance.GetTaskInfo(rewardTask.id);
        // The icon comes from the first configured reward's item id, looked up in ItemConfg.
        var itemId = Singleton<RewardTaskModel>.Instance.GetRewardInfo(rewardTask.id).id;
        var iconStr = ConfigManager.ItemConfg.dicInfo[itemId].icon;

        icon.sprite = Resources.Load<Sprite>("UI/props/" + iconStr);
        taskName.text = info.desc;
        remainNum.text = "每日可领取" + info.limit + "次";
        // WaitComplete shows progress against the config's complete quantity, such as 3/10. Every
        // other state shows the crystal cost to unlock.
        if ((int) rewardTask.status == (int) TaskState.WaitComplete)
        {
            unlockTip.text = "当前进度：" + rewardTask.progress + "/" +
                             Singleton<RewardTaskModel>.Instance.GetCompleteCondition(rewardTask.id);
        }
        else
        {
            unlockTip.text = "消耗" + info.cost + "水晶解锁任务";
        }

        // Rows are reused, so old listeners are removed first; otherwise one click would fire a
        // handler for every past render.
        btnGo.onClick.RemoveAllListeners();
        // The status is read when the button is clicked, so changes the model makes to this same
        // task object are seen.
        btnGo.onClick.AddListener(() => { OnClickBtn(rewardTask.id, (TaskState) rewardTask.status); });

        item.transform.localScale = Vector3.one;
        item.SetActive(true);
    }

    /// <summary>
    /// 根据state信息获取按钮信息
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private string[] BtnInfo(TaskState state)
    {
        // States other than the ones handled below leave both entries null.
        var btnInfo = new string[2];
        if (state == TaskState.WaitComplete)
        {
            btnInfo[0] = "<color=#1D396F>去完成</color>";
            btnInfo[1] = "com_btn2_blue";
        }
        else if (state == TaskState.WaitReward)
        {
            btnInfo[0] = "<color=#ffffff>领取奖励</color>";
            btnInfo[1] = "com_btn_green";
        }
        else if (state == TaskState.Locked || state == TaskState.unaccep)
        {
            btnInfo[0] = "<color=#1D396F>解锁任务</color>";
            btnInfo[1] = "com_btn2_blue";
        }

        return btnInfo;
    }

    /// <summary>
    /// 根据state信息，判断按钮交互
    /// </summary>
    /// <param name="id"></param>
    /// <param name="state"></param>
    private void OnClickBtn(long id, TaskState state)
    {
        // Locked has no branch, so its button does nothing here even though it shows the same
        // label as unaccep.
        if (state == TaskState.WaitComplete)
        {
            //跳转到无尽模式
            Singleton<UITool>.Instance.OpenViewByJumpType(JumpType.EndLessGame, EnumUIType.RewardTaskPanel);
        }
        else if (state == TaskState.WaitReward)
        {
            // Task id 1 must pass PlayerModel.AutoAuth for its reward item first. A false result
            // stops the claim and no request is sent.
            if (id == 1L)
            {
                //支付宝发奖励前需要授权判断
                var rewardId = Singleton<RewardTaskModel>.Instance.GetRewardInfo(id).id;
                if (Singleton<PlayerModel>.Instance.AutoAuth((int) rewardId) == false)
                {
                    return;
                }
            }

            // UpdateView is the callback, so the list re-renders after the claim response whether
            // it succeeds or fails.
            Singleton<RewardTaskModel>.Instance.ReqGetReward(id, UpdateView);
        }
        else if (state == TaskState.unaccep)
        {
            Singleton<RewardTaskModel>.Instance.ReqGetTask(id, UpdateView);
        }
    }

    public void OnDestroy()
    {
        // The model lists are replaced, so the next ReqTaskInfo, which appends, starts from empty.
        Singleton<RewardTaskModel>.Instance.ClearTaskData();
        GameManager._Instance.SetPlayCollider(true);

        Singleton<MessageCenter>.Instance.RemoveListener("GUIDE_TO_REWARDTASK", GuideStep);
    }

    protected override void OnBtnRelease()
    {
        // Back is allowed only when the player is authorised and the guide is not at step 5 or 6.
        // Otherwise, in default mode a tip is shown and the panel stays; in other modes it closes
        // anyway.
        bool canBack = Singleton<PlayerModel>.Instance.IsAuth() &&
                       AppConst.GuidStep != 5 &&
                       AppConst.GuidStep != 6;

        if (canBack == false)
        {
            if (GameManager.IsDefault())
            {
                Singleton<UIManager>.Instance.ShowTips("请先完成支付宝授权领取奖励！");
                return;
            }
        }

        base.OnBtnRelease();
    }
}
