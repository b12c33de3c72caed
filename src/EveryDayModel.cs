/*
 * Holds the daily red-packet task list and talks to the server about it. ReqTaskInfo fetches
 * tasks, and InitRedTask turns each server entry into a RedTask filled from hbConfig while keeping
 * the list sorted. ReqGetReward claims one task, updates crystals and that task's state, then
 * opens the award panel. Responses are applied only when error_code equals 100000, and ShowRedDot
 * does nothing until isOpened has been set.
 */
using C2SSprotoType;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EveryDayModel : Singleton<EveryDayModel>
{
    public List<RedTask> redTasks = new List<RedTask>();

    /// <summary>
    /// One request object is reused; ReqGetReward overwrites its id on each call.
    /// </summary>
    C2SSprotoType.req_daily_red_packet_task_award.request req = new C2SSprotoType.req_daily_red_packet_task_award.request();

    //查看富翁，水晶兑换等方法中也有检测是否开启，如有修改需要统一修改
    public bool isOpened = false;   

    /// <summary>
    /// Read once when the singleton is created; every lookup below indexes its dicInfo by task id.
    /// </summary>
    RedBagConfigs hbConfig = ConfigManager.hbConfig;

    //请求任务信息
    public void ReqTaskInfo(Action callBack = null) {
        NetSender.Send<C2SProtocol.req_daily_red_packet_task_info>(null, data => {
            var p = data as C2SSprotoType.req_daily_red_packet_task_info.response;
            if (p.error_code == 100000) {
                InitRedTask(p.task_info);
                ShowRedDot();

                if (callBack != null) {
                    callBack();
                } 
            }
        });
    }
    //领取奖励 
    public void ReqGetReward(int id, Action callBack = null) {
        req.id = id;
        NetSender.Send<C2SProtocol.req_daily_red_packet_task_award>(req, data => {
            var p = data as C2SSprotoType.req_daily_red_packet_task_award.response;
            if (p.error_code == 100000) {
                // total_crystal arrives as a string; int.Parse throws if it is not an integer.
                Singleton<PlayerModel>.Instance.Crystal = int.Parse(p.total_crystal);
                ChangeTaskState(id, TaskState.AlreadyReward);
                List<prop> rewards = new List<prop>();
                // The award panel shows the amount the config lists for this task, built locally
                // rather than taken from the response.
                rewards.Add(GetTaskAward(id));

                ShowRedDot();
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShowAwardPanel, rewards, EnumAwardType.c2s);

                if (callBack != null) {
                    callBack();
                }
            }
        });
    } 

    //初始化任务信息，红包任务表
    public void InitRedTask(List<new_task_info> taskInfos) {
        // Entries are appended without removing earlier ones, so ClearData must run before a
        // second load or tasks appear twice.
        for (int i = 0; i < taskInfos.Count; i++) {
            var redTask = new RedTask();
            int id = int.Parse(taskInfos[i].task_id.ToString());

            redTask.id = id;
            redTask.name = GetTaskName(id);
            redTask.award = GetTaskAward(id);
            redTask.jumpId = GetJumpId(id);
            redTask.needNum = GetNeedNum(id);

            redTask.completed_num = int.Parse(taskInfos[i].completed_num.ToString());

            redTask.status = (TaskState)taskInfos[i].status;

            redTasks.Add(redTask);
            // Sorting inside the loop re-sorts after every append; the final order is the same as
            // one sort at the end.
            TaskSort();
        }
    }
    public string GetTaskName(int id) {
        return hbConfig.dicInfo[id].desc;
    }
    public prop GetTaskAward(int id) {
        var pp = new prop();
        pp.id = 3;
        pp.quantity = hbConfig.dicInfo[id].award;
        return pp;
    }
    public int GetNeedNum(int id) {
        return int.Parse(hbConfig.dicInfo[id].complete_condition["quantity"].ToString());

    }
    public int GetJumpId(int id) {
        return hbConfig.dicInfo[id].jump;
    }

    //获取本日累计获得奖励, 奖励都为水晶
    public int GetAllCrystalNum() {
        // Adds every task's award quantity whatever its status, so the total includes unclaimed
        // and unfinished tasks.
        int num = 0;
        for (int i = 0; i < redTasks.Count; i++) {
            num += int.Parse(redTasks[i].award.quantity.ToString());
        }
        return num;
    }

    /// <summary>
    /// 修改任务状态
    /// </summary>
    public void ChangeTaskState(int id, TaskState state) {
        for (int i = 0; i < redTasks.Count; i++) {
            if (redTasks[i].id == id) {
                redTasks[i].status = state;
            }
        }
        TaskSort();
    }
    //红包任务排序
    public void TaskSort() {
        // A higher SortByState rank comes first, and equal ranks go by ascending id. Example: id 5
        // WaitComplete (2), id 2 AlreadyReward (1) and id 7 WaitReward (3) sort as 7, 5, 2.
        redTasks.Sort((x, y) => {
            int a = SortByState(x.status);
            int b = SortByState(y.status);
            if (a > b) {
                return -1;
            }
            else if (a == b) {
                if (x.id > y.id) return 1;
                return x.id < y.id ? -1 : 0;
            }
            else {
                return 1;
            }
        });
    } 
    public int SortByState(TaskState state) {
        if (state == TaskState.WaitReward) {
            return 3;
        }
        else if (state == TaskState.WaitComplete) {
            return 2;
        }
        else if (state == TaskState.AlreadyReward) {
            return 1;
        }
        else {
            // Any other state ranks lowest, after claimed tasks.
            return 0;
        }
    }

    #region  消息提示相关
    /// <summary>
    /// 红包任务是否开启，在功能开启接口中也有类似
    /// </summary>
    public void ShowRedDot() {
        if (!isOpened) {
            return;
        }
        // The point state is set only when nothing is claimable; when a reward is waiting, this
        // method changes nothing.
        if (!IsHaveCanGet()) {
            MessageManager.Instance.SetRedPointState(70, 2);
        }
    }
    /// <summary>
    /// 是否有可领取的奖励
    /// 红点需要，三个地方需要刷新
    /// 1点击任务详情
    /// 2点击关闭任务详情
    /// 3获取到奖励时
    /// 
    /// </summary>
    /// <returns></returns>
    public bool IsHaveCanGet() {
        for (int i = 0; i < redTasks.Count; i++) {
            if (redTasks[i].status==TaskState.WaitReward) {
                return true;
            }
        }
        return false;
    }
    #endregion

    //清空数据，下次打开重新请求
    public void ClearData() {
        redTasks.Clear();
    }
}

/// <summary>
/// 红包任务配置类
/// </summary>
public class RedTask
{
    public int id;
    public string name;
    public int completed_num;
    public TaskState status;
    public int needNum;//这样做简单一点，不用每次刷新获取需要红包任务的个数了
    public prop award;
    public int jumpId;
}
