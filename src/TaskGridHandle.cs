/*
 * Runs the task hub, whose three buttons open the daily, reward and preference panels. activeDic
 * maps the names DailyTask and RewardTask to their buttons so UPDATE_RED_DOT messages can mark
 * them; the preference button has no entry. On start it listens for red-dot and GAME_SWITCH_UPDATE
 * messages, asks MessageManager to update every red dot and applies the game switches. OnDestroy
 * removes both listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskGridHandle : BaseUI
{
    private Dictionary<string, Button> activeDic = new Dictionary<string, Button>();
    private Button btnDailyTask;
    private Button btnRewardTask;
    private Button btnPreferenceTask;
    protected override EnumAnimationType AnimType => EnumAnimationType.None;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.TaskGridPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        
        btnDailyTask = transform.Find("DailyTask").GetComponent<Button>();
        btnRewardTask = transform.Find("RewardTask").GetComponent<Button>();
        btnPreferenceTask = transform.Find("PreferenceTask").GetComponent<Button>();
        
        InitIconDic();
    }

    private void InitIconDic()
    {
        // Only these two keys exist, and UpdateRedDot looks up no others.
        activeDic.Add("DailyTask", btnDailyTask);
        activeDic.Add("RewardTask", btnRewardTask);
    }
    
    protected override void OnStart()
    {
        base.OnStart();

        btnDailyTask.onClick.AddListener(OnClickRedPaper);
        btnRewardTask.onClick.AddListener(OnClickRewardTask);
        btnPreferenceTask.onClick.AddListener(OnClickPreferenceTask);
        //监听红点状态
        Singleton<MessageCenter>.Instance.AddListener("UPDATE_RED_DOT", UpdateRedDot);
        // The listeners go in first so that any UPDATE_RED_DOT sent by the UpdateAllRedDot call
        // below can be received.
        Singleton<MessageCenter>.Instance.AddListener("GAME_SWITCH_UPDATE", UpdateFuncState);
        
        //启动更新下红点状态
        Singleton<MessageManager>.Instance.UpdateAllRedDot();
        
        UpdateFuncState();
    }

    /// <summary>
    /// msg defaults to null so OnStart can call this directly. It is also the GAME_SWITCH_UPDATE
    /// handler and ignores the message, passing each button to GameSwitchMgr under its switch type.
    /// </summary>
    private void UpdateFuncState(Message msg = null)
    {
        //设置动态状态
        GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.DailyAward, btnDailyTask.gameObject);
        GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.TaskAward, btnRewardTask.gameObject);
    }
    
    private void UpdateRedDot(Message msg)
    {
        // redID is turned to text and parsed as int, so either a number or numeric text works,
        // while isShow must be a bool. Types other than the two cases are ignored.
        RedDotType type = (RedDotType)int.Parse(msg["redID"].ToString());
        bool isShow = (bool)msg["isShow"];
        Debug.Log("======红点类型" + type);
        switch (type)
        {
            case RedDotType.DailyRedPacketTask:
                Singleton<UITool>.Instance.UpdateRedDotState(activeDic["DailyTask"].gameObject, isShow);
                break;
            case RedDotType.OfferRewardTask:
                Singleton<UITool>.Instance.UpdateRedDotState(activeDic["RewardTask"].gameObject, isShow);
                break;
        }
    }

    public void OnClickRewardTask()
    {
        // While the guide is active the reward panel stays shut and a Guide_ToDo tip is shown
        // instead. AppConst.isGuid is cleared by the guide's last step.
        if (AppConst.isGuid)
        {
            //没通过新手指引
            Singleton<UIManager>.Instance.ShowTips("请尽快前往无尽模式完成新手引导", EnumTipType.Guide_ToDo);
            return;
        }

        Singleton<UIManager>.Instance.OpenUI(EnumUIType.RewardTaskPanel);
    }

    public void OnClickRedPaper()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.EveryDayTaskPanel);
    }
    
    public void OnClickPreferenceTask()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.TurntablePanel);
    }

    public void OnDestroy()
    {
        // Removes the listeners added in OnStart.
        Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_RED_DOT", UpdateRedDot);
        Singleton<MessageCenter>.Instance.RemoveListener("GAME_SWITCH_UPDATE", UpdateFuncState);
    }
}
