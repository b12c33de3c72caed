/*
 * Manages the client side of server messaging. It sends the session encryption key, reports click
 * events, and registers handlers for server pushes: anti-addiction notices, red dots, purchases,
 * prop changes and payment authorisation. Red-dot items are kept in redDotList keyed by biz_id,
 * and every change is forwarded to GamePlayModule, so the module reference taken at construction
 * must already be registered. Init must run before the pushes can be handled.
 */
using Firebase.Analytics;
using LuaFramework;
using Newtonsoft.Json;
using Prime31;
using S2CSprotoType;
using Sproto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MessageManager:Singleton<MessageManager>
{
    /// <summary>
    /// Resolved once, when the singleton is built. If GamePlayModule is not yet registered with
    /// ModuleManager at that moment, the field is null and every red-dot update fails.
    /// </summary>
    private GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();
    /// <summary>
    /// 发送Key到服务器 于游戏启动的时候发送
    /// </summary>
    public void SendClientKey()
    {
        NetworkManager net = AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");

        // The order matters. Encryption is cleared so the key travels without DES, the random
        // 8-character key is set locally and sent RSA-encrypted, and only then is DES turned on
        // for later traffic.
        net.ClearEncryptFun();//清除DES加密函数
        string key = UEncrypt.GenerateRandom(8);
        UEncrypt.SetDesKey(key);
        byte[] buff = UEncrypt.RSAEncrypt(key);//生成DES得Key值
        ByteBuffer data = new ByteBuffer();
        data.WriteBytes(buff);

        // Sent synchronously, so the key goes out before the DES function is installed on the next
        // line.
        net.SendBufferMessageSync(data);
        net.SetDesEncryptFun();//设置DES加密函数
    }

    public void ReqClickEvent(int id)
    {
        var req = new C2SSprotoType.req_click_event.request()
        {
            click_type = 1,
            event_type = id
        };

        NetSender.Send<C2SProtocol.req_click_event> (req, new RpcRspHandler((SprotoTypeBase obj) =>
        {
            var rsp = obj as C2SSprotoType.req_click_event.response;
            // Only logs the outcome; a failure is reported through ErrorCodeModel's message text.
            if (rsp.error_code == (long)ErrorCode.OK)
            {
                Debug.Log("ReqClickEvent success ");
                return;
            }
            Debug.Log("Log :" + Singleton<ErrorCodeModel>.Instance.ErrorMessage(rsp.error_code));
        }));

    }


    /// <summary>
    /// 初始化注册推送处理函数
    /// </summary>
    public override void Init()
    {
        Debug.Log("注册推送");
        //注册推送处理函数
        NetReceiver.AddHandler<S2CProtocol.push_notify_anti_addiction>(push_notify_anti_addiction);
        NetReceiver.AddHandler<S2CProtocol.push_red_point_tips>(this.push_red_point_tips);
        NetReceiver.AddHandler<S2CProtocol.purchase_notify>(this.purchase_notify);
        NetReceiver.AddHandler<S2CProtocol.push_prop_change>(push_prop_change);
        NetReceiver.AddHandler<S2CProtocol.notify_alipay_auth>(notify_alipay_auth);
    }

    private SprotoTypeBase notify_alipay_auth(SprotoTypeBase obj)
    {
        var req = obj as S2CSprotoType.notify_alipay_auth.request;

        if (req.error_code == (long)ErrorCode.OK)
        {
            Singleton<UIManager>.Instance.ShowTips("授权成功", EnumTipType.Auth_Success);
            Singleton<PlayerModel>.Instance.SetAlipayUserId = req.error_code.ToString();
            // During the guide, a successful authorisation moves the guide to step 6 and reopens
            // GuideActivityPanel so it rebuilds at that step.
            if (AppConst.isGuid)
            {
                AppConst.GuidStep = 6;
                Singleton<UIManager>.Instance.CloseUI(EnumUIType.GuideActivityPanel);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.2f);
            }
        }
        else
        {
            Tip tip = new Tip();
            tip.text = Singleton<ErrorCodeModel>.Instance.ErrorMessage(req.error_code);
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel,tip);
        }
        return null;
    }

    private SprotoTypeBase purchase_notify(SprotoTypeBase obj)
    {
        var req = obj as S2CSprotoType.purchase_notify.request;

        // The award panel opens for any item list. Only items whose id is Gold also change
        // PlayerModel.Gold, added by their quantity.
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShowAwardPanel, req.items, EnumAwardType.s2c);

        if (req.items.Count > 0)
        {
            for (int i = 0; i < req.items.Count; i++)
            {
                if (req.items[i].id == (int)EnumPropType.Gold)
                {
                    Singleton<PlayerModel>.Instance.Gold += (int)req.items[i].quantity;
                }
            }
        }

        return null;
    }

    private SprotoTypeBase push_prop_change(SprotoTypeBase arg)
    {
        var req = arg as S2CSprotoType.push_prop_change.request;
        Debug.Log("============道具变化" + req.action + "=======" + req.items.Count);
        Singleton<PlayerModel>.Instance.UpdateProp(req.action, req.items);
        return null;
    }


    private SprotoTypeBase push_red_point_tips(SprotoTypeBase obj)
    {

        var req = obj as S2CSprotoType.push_red_point_tips.request;
        Debug.Log("-----收到了红点推送-------" + req.red_point_list.Count);
        // Each pushed item goes through AddRedPoint, which both stores it and refreshes the dot.
        for (var i = 0; i < req.red_point_list.Count; i++)
        {
            Debug.Log("-----收到了红点类型-------"  + req.red_point_list[i].biz_id+ "   "+ req.red_point_list[i].event_id);
                AddRedPoint(req.red_point_list[i]);
        }

        return null;
    }

    /// <summary>
    /// 添加红点到列表中
    /// </summary>
    public void AddRedPoint(S2CSprotoType.red_point_item req)
    {
        bool isExtre = false;
        // Every entry with the same biz_id is replaced, so repeated pushes keep one record per
        // biz_id. A biz_id not seen before is appended.
        for (int i = 0; i < redDotList.Count; i++)
        {
            if (redDotList[i].biz_id == req.biz_id)
            {
                redDotList[i] = req;
                isExtre = true;
            }
        }
        if (!isExtre)
        {
            redDotList.Add(req);
        }
        // The dot is shown only when event_id is 1; any other value hides it.
        UpdateRedDot((int)req.biz_id, IsShow((int)req.event_id));
    }

    public bool IsShow(long show)
    {
        if (show == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置红点状态
    /// </summary>
    public void SetRedPointState(int redID, long show)
    {
        // Updates event_id in place and refreshes the dot only for stored entries. An unknown
        // redID changes nothing and shows nothing.
        for (int i = 0; i < redDotList.Count; i++)
        {
            if (redDotList[i].biz_id == redID)
            {
                redDotList[i].event_id = show;
                UpdateRedDot(redID, (IsShow(show)));
            }
        }
    }
    public void UpdateRedDot(int redID, bool isShow)
    {
        gamePlayModule.UpdateRedDot(redID, isShow);
    }



    public void UpdateAllRedDot()
    {
        for (int i = 0; i < redDotList.Count; i++)
        {
            // Re-sends the stored state of every dot to GamePlayModule, for example after the
            // module has been reloaded.
            UpdateRedDot((int)redDotList[i].biz_id, IsShow(redDotList[i].event_id));
        }
    }
    public List<red_point_item> redDotList = new List<red_point_item>();


    public void Clear()
    {
        // Replaces the list rather than emptying it, so a reference to the old list taken earlier
        // still holds the old items.
        redDotList = new List<red_point_item>();
    }

    /// <summary>
    /// 防沉迷 玩够了。。。
    /// </summary>
    private SprotoTypeBase push_notify_anti_addiction(SprotoTypeBase obj)
    {
        var req = obj as S2CSprotoType.push_notify_anti_addiction.request;
        Debug.Log("防沉迷推送：" + req.text);
        Tip tip = new Tip();
        tip.text = req.text;
        // The notice offers only an OK action, and confirming it logs the player out.
        tip.okAction = delegate
        {
            Singleton<PlayerModel>.Instance.LogOut();
        };
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
        return null;
    }
}
