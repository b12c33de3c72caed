/*
 * Holds the reward task state shared by the reward panel and the guide. Server tasks are split
 * into two lists by the config's award_type and sorted with task 1 first, then by state.
 * ReqTaskInfo, ReqGetTask and ReqGetReward send requests through NetSender. On error code 100000
 * they update the lists, refresh the red point and run the caller's callback, and claiming task 1
 * also moves the tutorial to step 7. Config values come from ConfigManager.OfferRewardTaskConfig
 * by task id, and exchange records arrive through a handler registered in Init.
 */
using System;
using System.Collections.Generic;
using C2SSprotoType;
using UnityEngine;

/// <summary>
/// 奖励任务
/// </summary>
public class RewardTaskModel : Singleton<RewardTaskModel>
{
    /// <summary>
    /// Set by RewardTaskHandler on opening; ShowRedDot does nothing while it is false.
    /// </summary>
    public bool isOpened = false;
    private GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();

    /// <summary>
    /// Replaced whole by each send_offer_reward_task_record push.
    /// </summary>
    public List<S2CSprotoType.offer_reward_task_record> offer_reward_task_record =
        new List<S2CSprotoType.offer_reward_task_record>();
    
    //支付宝任务列表
    public List<offer_reward_task> alipayRewardTasks = new List<offer_reward_task>();

    //消耗类任务列表
    public List<offer_reward_task> consumeRewardTasks = new List<offer_reward_task>();

    /// <summary>
    /// Both request objects are reused, and each call overwrites id before sending.
    /// </summary>
    private C2SSprotoType.req_offer_reward_task_accept.request reqacceptTask = new C2SSprotoType.req_offer_reward_task_accept.request();
    private C2SSprotoType.req_offer_reward_task_award.request resgetReward = new C2SSprotoType.req_offer_reward_task_award.request();


    //请求任务状态信息
    public void ReqTaskInfo(Action callBack = null)
    {
        NetSender.Send<C2SProtocol.req_offer_reward_task_info>(null, (data) =>
        {
            var msg = data as C2SSprotoType.req_offer_reward_task_info.response;
            // Only code 100000 is handled; on any other code the lists stay as they are and
            // neither the guide message nor the callback is sent.
            if (msg.error_code == 100000)
            {
                Debug.Log("======ReqTaskInfo" + msg.task_info.Count);
                for (int i = 0; i < msg.task_info.Count; i++)
                {
                    var item = msg.task_info[i];
                    // Rewarded tasks are dropped. award_type 1 goes to alipayRewardTasks and every
                    // other type to consumeRewardTasks. The lists are appended to, not cleared, so
                    // ClearTaskData must empty them before another load.
                    if (item.status != (long) TaskState.AlreadyReward)
                    {
                        if (GetRewardType(msg.task_info[i].id) == 1)
                        {
                            alipayRewardTasks.Add(item);
                        }
                        else
                        {
                            consumeRewardTasks.Add(item);
                        }
                    }

                    Debug.Log("======任务进度" + msg.task_info[i].progress);
                }

                // Sorting here puts task 1 at index 0, which RewardTaskHandler.Guide and
                // GetRewardTask rely on. The guide message that follows lets an open
                // RewardTaskHandler act on the current tutorial step.
                TaskSort(alipayRewardTasks);
                TaskSort(consumeRewardTasks);

                //指引相关
                Singleton<MessageCenter>.Instance.SendMessage("GUIDE_TO_REWARDTASK", this);
                ShowRedDot();
                callBack?.Invoke();
            }
        });
    }

    //解锁任务
    public void ReqGetTask(long id, Action callBack = null)
    {
        reqacceptTask.id = id;
        NetSender.Send<C2SProtocol.req_offer_reward_task_accept>(reqacceptTask, (data) =>
        {
            var msg = data as C2SSprotoType.req_offer_reward_task_accept.response;
            Debug.Log("=======解锁任务返回" + msg.id + "=====" + msg.error_code);
            if (msg.error_code == 100000)
            {
                // A successful unlock moves the task to WaitComplete and re-sorts the list. The
                // server's total_crystal string is then parsed into the player's crystal count.
                UpdateTaskState(msg.id, TaskState.WaitComplete);
                //消耗时刷新水晶
                Singleton<PlayerModel>.Instance.Crystal = int.Parse(msg.total_crystal);

                ShowRedDot();
                callBack?.Invoke();
            }
            else
            {
                // On failure the error code is looked up in ErrorConfig and shown as a tip. The
                // callback is not run, so the panel does not re-render.
                string errorMsg = ConfigManager.ErrorConfig.dicInfo[msg.error_code].msg;
                Singleton<UIManager>.Instance.ShowTips(errorMsg);
            }
        });
    }

    //领取奖励
    public void ReqGetReward(long id, Action callBack = null)
    {
        resgetReward.id = id;
        NetSender.Send<C2SProtocol.req_offer_reward_task_award>(resgetReward, (data) =>
        {
            var msg = data as C2SSprotoType.req_offer_reward_task_award.response;
            Debug.Log("=======领取奖励返回" + msg.id + "=====" + msg.error_code);
            if (msg.error_code == 100000)
            {
                // The claimed task is set to AlreadyReward, which removes it from its list.
                UpdateTaskState(msg.id, TaskState.AlreadyReward);
                OpenRewardView((int) msg.id);
            }
            else
            {
                string errorMsg = ConfigManager.ErrorConfig.dicInfo[msg.error_code].msg;
                Singleton<UIManager>.Instance.ShowTips(errorMsg);
            }

            // Unlike ReqGetTask, the red point and the callback also run after a failure.
            ShowRedDot();
            callBack?.Invoke();
        });
    }

    public void OpenRewardView(int id)
    {
        // Task 1 closes the reward part of the tutorial: the step becomes 7, and the tip's OK
        // action loads the Main scene. It then reopens GuideActivityPanel with (false, 0.5f) so
        // that panel shows the step 7 overlay.
        if (id == 1)
        {
            AppConst.GuidStep = 7;
            ModuleManager.Instance.Get<GamePlayModule>().SetGuidStep(7);
            Tip tip = new Tip();
            tip.text = "兑换成功，支付宝奖品将在10分钟内自动到账，请注意查收。若未到账，请联系客服处理！";
            tip.okAction = () =>
            {
                GameManager._Instance.ChangeScene(EnumSceneType.Main, () =>
                {
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.5f);
                });
            };
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
        }
        else
        {
            string txt = "兑换成功，奖品将在10分钟内到账，请注意查收。若未到账，请联系客服处理";
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(txt));
        }
    }

    //请求兑换记录
    public void ReqRewardRecord()
    {
        // The response callback is empty; offer_reward_task_record is filled only by
        // send_offer_reward_task_record.
        NetSender.Send<C2SProtocol.req_offer_reward_task_record>(resgetReward, (data) => { });
    }

    //兑换记录
    private Sproto.SprotoTypeBase send_offer_reward_task_record(Sproto.SprotoTypeBase data)
    {
        var msg = data as S2CSprotoType.send_offer_reward_task_record.request;
        // The record view is refreshed through GamePlayModule, and returning null sends no reply.
        offer_reward_task_record = msg.data;

        Debug.Log("===========兑换记录" + msg.data.Count);
        gamePlayModule.UpdateRecordView();
        return null;
    }


    public override void Init()
    {
        // Registers the record push handler.
        NetReceiver.AddHandler<S2CProtocol.send_offer_reward_task_record>(send_offer_reward_task_record);
    }

    #region 数据获取

    #region 配置表数据获取

    //获取类型
    public long GetRewardType(long id)
    {
        // award_type 1 marks the alipayRewardTasks group in ReqTaskInfo and UpdateTaskState.
        return ConfigManager.OfferRewardTaskConfig.dicInfo[id].award_type;
    }

    public string GetTaskPremiseInfo(long id)
    {
        return ConfigManager.OfferRewardTaskConfig.dicInfo[id].premise_info;
    }

    //获取任务与奖励信息
    public OfferRewardTask GetTaskInfo(long id)
    {
        return ConfigManager.OfferRewardTaskConfig.dicInfo[id];
    }

    public C2SSprotoType.prop GetRewardInfo(long id)
    {
        OfferRewardTask info = GetTaskInfo(id);
        C2SSprotoType.prop item = new C2SSprotoType.prop();
        // Only the first configured reward is used; its id and quantity are turned to text and
        // parsed as int.
        item.id = int.Parse(info.rewards[0]["id"].ToString());
        item.quantity = int.Parse(info.rewards[0]["quantity"].ToString());
        return item;
    }


    //获取完成条件
    public int GetCompleteCondition(long id)
    {
        // Reads the quantity field of complete_condition, the target shown in the progress text.
        return int.Parse(GetTaskInfo(id).complete_condition["quantity"].ToString());
    }

    #endregion

    #endregion

    #region 数据处理

    public void UpdateTaskState(long id, TaskState state)
    {
        // The list is chosen by award_type, the same split that ReqTaskInfo uses.
        long type = GetRewardType(id);
        List<offer_reward_task> tasks = new List<offer_reward_task>();
        if (type == 1)
        {
            tasks = alipayRewardTasks;
        }
        else
        {
            tasks = consumeRewardTasks;
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].id == id)
            {
                tasks[i].status = (long) state;
                // An AlreadyReward task is removed at once, so it stops rendering and no longer
                // counts in IsHaveCanGet.
                if (state == TaskState.AlreadyReward)
                {
                    tasks.Remove(tasks[i]);
                }
            }
        }

        // Re-sorting keeps task 1 first and places the changed state by rank.
        TaskSort(tasks);
    }


    //排序
    public void TaskSort(List<offer_reward_task> rewardTasks)
    {
        rewardTasks.Sort((x, y) =>
        {
            // Task 1 always comes first, and the rest are ordered by SortByState, highest first.
            // Example: Locked id 3, WaitReward id 2 and WaitComplete id 1 sort to ids 1, 2, 3.
            if (x.id == 1)
            {
                return y.id == 1 ? 0 : -1;
            }

            if (y.id == 1)
            {
                return 1;
            }

            int sortX = SortByState(x.status);
            int sortY = SortByState(y.status);

            // Equal ranks return 0; List.Sort does not keep their original order.
            if (sortX > sortY)
            {
                return -1;
            }
            else if (sortX < sortY)
            {
                return 1;
            }

            return 0;
        });
    }

    /// <summary>
    /// 排序
    /// </summary>
    public int SortByState(long state)
    {
        // Ranks: WaitReward 4, unaccep 3, WaitComplete 2, Locked 1, any other state 0.
        TaskState s = (TaskState) state;
        if (s == TaskState.WaitReward)
        {
            return 4;
        }
        else if (s == TaskState.unaccep)
        {
            return 3;
        }
        else if (s == TaskState.WaitComplete)
        {
            return 2;
        }
        else if (s == TaskState.Locked)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //清空
    public void ClearTaskData()
    {
        // New lists are assigned, so a list reference taken earlier keeps its old contents.
        alipayRewardTasks = new List<offer_reward_task>();
        consumeRewardTasks = new List<offer_reward_task>();
    }

    //红点
    public void ShowRedDot()
    {
        // Only the case with nothing claimable is handled, by setting red point 73 to state 2.
        // When something is claimable, nothing is set here.
        if (isOpened && IsHaveCanGet() == false)
        {
            Singleton<MessageManager>.Instance.SetRedPointState(73, 2);
        }
    }

    //是否有可领取的任务
    public bool IsHaveCanGet()
    {
        // A task counts as claimable when it is WaitReward, or unaccep with the player's crystals
        // covering its config cost. Example: 50 crystals and cost 40 gives true, while cost 60
        // does not. Both lists are checked, alipay first.
        for (int i = 0; i < alipayRewardTasks.Count; i++)
        {
            if (alipayRewardTasks[i].status == (long) TaskState.WaitReward)
            {
                return true;
            }
            else if (alipayRewardTasks[i].status == (long) TaskState.unaccep)
            {
                if (Singleton<PlayerModel>.Instance.Crystal >=
                    GetTaskInfo(alipayRewardTasks[i].id).cost)
                {
                    return true;
                }
            }
        }

        for (int i = 0; i < consumeRewardTasks.Count; i++)
        {
            if (consumeRewardTasks[i].status == (long) TaskState.WaitReward)
            {
                return true;
            }
            else if (consumeRewardTasks[i].status == (long) TaskState.unaccep)
            {
                if (Singleton<PlayerModel>.Instance.Crystal >=
                    GetTaskInfo(consumeRewardTasks[i].id).cost)
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion
}
