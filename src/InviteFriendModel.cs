/*
 * Keeps the client's invite-promotion data and sends its four server requests. Task info stores
 * the tasks, max_friend, the claimable award and canBind. Claiming shows the award, zeroes it and
 * overwrites the player's totals. The friend-list request stores the friends, and binding a code
 * clears canBind on success. Each success path ends with a GamePlayModule refresh call. A reply
 * whose error_code is not 100000 changes nothing, except in ReqBindCode, which passes the code on
 * for display.
 */
using System.Collections.Generic;
using UnityEngine;
using C2SSprotoType;

public class InviteFriendModel : Singleton<InviteFriendModel>
{
    C2SSprotoType.req_popularize_bind.request req = new C2SSprotoType.req_popularize_bind.request();
    public string qrLink = "";
    //任务信息
    public List<C2SSprotoType.popularize_task> popularize_tasks = new List<C2SSprotoType.popularize_task>();
    public C2SSprotoType.prop canGetReward = new C2SSprotoType.prop();
    public List<C2SSprotoType.popularize_item> popularizeItems = new List<C2SSprotoType.popularize_item>();
    /// <summary>
    /// Which link is returned depends only on GameManager.IsDefault(), and the panel uses it for
    /// both copying and sharing.
    /// </summary>
    public string copyLink
    {
        get
        {          
            if (GameManager.IsDefault())
            {             
                return "https://api-sdk.download.example/down/game?appId=YOUR_APP_ID_DEFAULT";
            }
            else
            {
                return "https://api-sdk.download.example/down/game?appId=YOUR_APP_ID_OTHER";
            }
        }
    }
    public int max_friend, canBind;
    GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();

    #region 请求
    //请求任务信息
    public void ReqTaskInfo()
    {
        NetSender.Send<C2SProtocol.req_popularize>(null, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_popularize.response _data = data as C2SSprotoType.req_popularize.response;
            if (_data.error_code == 100000)
            {
                // The reply's list and award replace the stored fields outright. The integer
                // fields are parsed from their string form, so a non-integer value throws inside
                // the callback.
                popularize_tasks = _data.tasks;
                max_friend = int.Parse(_data.max_friend.ToString());
                canGetReward = _data.award;
                canBind = int.Parse(_data.can_bind.ToString());
                Debug.Log("========绑定" + _data.can_bind); 
                gamePlayModule.UpdateInviteView();
            }
        }));
    }
    //请求领取任务奖励
    public void ReqGetReward()
    {
        NetSender.Send<C2SProtocol.req_popularize_award>(null, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_popularize_award.response _data = data as C2SSprotoType.req_popularize_award.response;
            if(_data.error_code == 100000)
            {
                List<C2SSprotoType.prop> props = new List<C2SSprotoType.prop>();
                props.Add(canGetReward);
                UIManager.Instance.OpenUI(EnumUIType.ShowAwardPanel, props, EnumAwardType.c2s);
                // A zero quantity makes InviteFriendHandle gray the claim button and ignore clicks
                // until the next ReqTaskInfo.
                canGetReward.quantity = 0;
                PlayerModel.Instance.Crystal = int.Parse(_data.total_crystal);
                PlayerModel.Instance.Energy = int.Parse(_data.total_energy);
                PlayerModel.Instance.Gold = int.Parse(_data.total_gold);
                gamePlayModule.UpdateInviteView();
            }
        }));
    }
    //请求好友列表
    public void ReqFriendList()
    {
        NetSender.Send<C2SProtocol.req_popularize_friends>(null, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_popularize_friends.response _data = data as C2SSprotoType.req_popularize_friends.response;
            if(_data.error_code == 100000)
            {
                popularizeItems = _data.friends;
                gamePlayModule.UpdateInviteListView();
            }
        }));
    }
    //请求绑定 
    public void ReqBindCode(string code)
    {
        req.id = code;
        NetSender.Send<C2SProtocol.req_popularize_bind>(req, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_popularize_bind.response _data = data as C2SSprotoType.req_popularize_bind.response;
            if (_data.error_code == 100000)
            {
                UIManager.Instance.CloseUI(EnumUIType.InputCodePanel);
                UIManager.Instance.ShowTips("绑定成功", EnumTipType.Friend_Success);
                // With canBind at 0, the next UpdateView hides the input-code button.
                canBind = 0;
                gamePlayModule.UpdateInviteView();
            }
            else
            {
                gamePlayModule.UpdateInviteCodeView(_data.error_code);
            }
        }));
    }
    #endregion

    /// <summary>
    /// Only the friend list is emptied. Task data, the claimable award and canBind are kept.
    /// </summary>
    public void ClearData()
    {
        popularizeItems.Clear();
    }
}
