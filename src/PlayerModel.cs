/*
 * Holds the signed-in player's profile, currencies, props and level progress, filled from the
 * login reply by SetUserData and then kept current by server requests. The Gold, Energy, Crystal
 * and Linetime setters broadcast a MessageCenter message so views refresh, and MailModel and
 * ShopModel write through them. Alipay binding starts with AutoAuth, which opens AuthPanel when no
 * Alipay user id is stored; SendAlipayAuth calls the native bridge, and AlipayAuth sends the
 * returned auth code to the server. Level progress is read by req_get_user_info and written by
 * req_pass_user_info and req_pass_level_gift, which change local state before the server answers.
 */
using System;  
using System.Collections.Generic; 
using LitJson;

public class PlayerModel : Singleton<PlayerModel>
{
    /// <summary>
    /// Within this class player is created only by Clear; SetUserData and every accessor
    /// dereference it.
    /// </summary>
    Player player;
    public bool isLoading;
    public EnumSceneType lastScene;

    public Data.Level curLevel;
    public Data.Package curPackage;

    /// <summary>
    /// Keyed by normal_level; rebuilt wholesale by req_get_user_info and updated one entry at a
    /// time by req_pass_user_info.
    /// </summary>
    private Dictionary<int, C2SSprotoType.user_info_level> levels = new Dictionary<int, C2SSprotoType.user_info_level>();
    /// <summary>
    /// -1 means no level recorded yet; the methods here only raise it, and Clear resets it to -1.
    /// </summary>
    private int maxLevel = -1;
    private int giftLevel = 0;
    /// <summary>
    /// serverTime is the last server clock reading and clientTime the client send time echoed with
    /// it, both in whole seconds; the ServerTime getter combines them.
    /// </summary>
    private int serverTime = 0;
    private int clientTime = 0;

    public void SetUserData(C2SSprotoType.login.response rsp)
    {
        UnityEngine.Debug.Log("SetUserData:" + rsp.ToString());
        // user_info is a JSON string; each numeric field is read through ToString and then parsed.
        var jsonuser = JsonMapper.ToObject(rsp.user_info);
        UnityEngine.Debug.Log("user_info:" + jsonuser["uid"]);

        player.nickName = jsonuser["nickname"].ToString();
        player.userID = long.Parse(jsonuser["uid"].ToString());
        player.accountID = int.Parse(jsonuser["account_id"].ToString());
        player.token = rsp.token;
        player.gold = int.Parse(jsonuser["gold"].ToString());
        player.energy = int.Parse(jsonuser["energy"].ToString());
        player.crystal = int.Parse(jsonuser["crystal"].ToString());
        player.imgURL = jsonuser["img_url"].ToString();
        player.authentication = int.Parse(jsonuser["authentication"].ToString());
        player.alipayUserId = jsonuser["alipay_user_id"].ToString();
        // Props start empty on each login and gain entries only through AddProp.
        player.props = new Dictionary<long, S2CSprotoType.prop>();

        if (!AppConst.ShowRealName) //测试用
        {
            player.authentication = 1;
        }
    }

    public int ID
    {
        get {  return player.accountID; }
    }
    public string ImgURL
    {
        get { return "";}
    }

    public long UserID
    {
        get { return player.userID; }
    }

    public string Name
    {
        get { return player.nickName; }
    }

    /// <summary>
    /// Setting it broadcasts UPDATE_LINETIME; SendBagData sets it from a backpack entry.
    /// </summary>
    public long Linetime
    {
        get { return player.LineTime; }
        set { player.LineTime = value; Singleton<MessageCenter>.Instance.SendMessage("UPDATE_LINETIME", this); }
    }

    public int Gold
    {
        get { return player.gold; }
        set { player.gold = value; Singleton<MessageCenter>.Instance.SendMessage("REFRESH_GOLD", this); }
    }    

    public int Energy
    {
        get { return player.energy; }
        set { player.energy = value; Singleton<MessageCenter>.Instance.SendMessage("REFRESH_ENERGY", this); }
    }

    public int Crystal
    {
        get { return player.crystal; }
        set { player.crystal = value; Singleton<MessageCenter>.Instance.SendMessage("REFRESH_CRYSTAL", this); }
    }

    public int Integral
    {
        get { return player.integral; }
        set { player.integral = value; }
    }


    /// <summary>
    /// True for authentication 1, which SetUserData also forces when AppConst.ShowRealName is
    /// false.
    /// </summary>
    public bool Authentication
    {
        get { return player.authentication == 1; }
    }

    public string SetAlipayUserId
    {
        set { player.alipayUserId = value; }
    }

    /// <summary>
    /// The prop data held in player.props.
    /// </summary>
    public Dictionary<long, S2CSprotoType.prop> Props
    {
        get { return player.props; }
    }

    /// <summary>
    /// Indexes the dictionary directly, so an id not yet in Props throws KeyNotFoundException.
    /// </summary>
    public S2CSprotoType.prop Prop(int id)
    {
        return Props[id];
    }

    /// <summary>
    /// 是否需要授权
    /// </summary>
    /// <param name="id"></param>
    public bool AutoAuth(int id)
    {
        // Returns true at once when an Alipay user id is stored; otherwise opens AuthPanel with
        // id, which AuthPanelHandle reads as the item config key for its icon, and returns false.
        if (IsAuth())
        {
            return true;
        }

        Singleton<UIManager>.Instance.OpenUI(EnumUIType.AuthPanel, id);

        return false;
    }

    /// <summary>
    /// Checks the stored Alipay user id, not the authentication flag that Authentication reads.
    /// </summary>
    public bool IsAuth()
    {
        return !string.IsNullOrEmpty(player.alipayUserId);
    }

    //获取user_id 
    public void SendAlipayAuth()
    {
        GameManager._Instance.NativeBridge.AlipayAuth();
    }
    //获取到 user_id
    public void AlipayAuth(string result)
    {
        // result is JSON: an errmsg key ends the flow with that message as a tip, an empty
        // authCode ends it with a fixed tip, and only a non-empty authCode is sent to the server.
        var jsonuser = JsonMapper.ToObject(result);
        if (jsonuser.ContainsKey("errmsg"))
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(jsonuser["errmsg"].ToString()));
            return;
        }
        string authcode = jsonuser["authCode"].ToString();
        if (string.IsNullOrEmpty(authcode))
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip("获取授权码失败"));
            return;
        }


        C2SSprotoType.req_alipay_auth.request req = new C2SSprotoType.req_alipay_auth.request()
        { auth_code = authcode };

        NetSender.Send<C2SProtocol.req_alipay_auth>(req, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_alipay_auth.response;
            // On ok the auth panel is closed; on any other code the network connection is closed
            // and the mapped error text is shown.
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                Singleton<UIManager>.Instance.CloseUI(EnumUIType.AuthPanel);
                return;
            }
            else
            {  
                //获取用户id失败、重新连接
                Singleton<NetWork>.Instance.Close();
                Tip tip = new Tip();
                tip.text = Singleton<ErrorCodeModel>.Instance.ErrorMessage(rsp.error_code);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
            }
        } );
    }
    //退出登录，重新开始
    public void LogOut()
    {
        // isLoading blocks a second logout while one runs; it is set here and not cleared in this
        // method, so later calls return early until other code resets it.
        if (isLoading)
        {
            UnityEngine.Debug.Log("isLoading");
            return;
        }
        isLoading = true;
        var nativeBridge = GameManager._Instance.NativeBridge;
        // UI input stays off for the whole teardown: native logout, network close, clearing every
        // model and the switch to the Login scene, after which it is re-enabled.
        UIUtil.ActiveUIEventSystem(false);
        nativeBridge.Logout();
        Singleton<NetWork>.Instance.Close();
        Singleton<ModelManager>.Instance.ClearAllData();
        GameManager._Instance.ChangeScene(EnumSceneType.Login);
        UIUtil.ActiveUIEventSystem(true);
    }

    public void UpdateProp(long action, List<S2CSprotoType.prop> props)
    {
        // Action 1 adds, 2 subtracts and 3 replaces; any other value is ignored.
        switch (action)
        {
            default:
                break;
            case 1:
                AddProp(props);
                break;
            case 2:
                ReduceProp(props);
                break;
            case 3:
                SetProp(props);
                break;
        }
    }

    public void AddProp(List<S2CSprotoType.prop> props)
    {
        for (int i = 0; i < props.Count; i++)
        {
            var temp = props[i];
            // An existing id gains the incoming quantity on the stored object, e.g. stored 3 plus
            // incoming 2 gives 5; a new id stores the incoming object itself.
            if (player.props.ContainsKey(temp.id))
            {
                player.props[temp.id].quantity += temp.quantity;
            }
            else
            {
                player.props.Add(temp.id, temp);
            }
        }
    }

    public void ReduceProp(List<S2CSprotoType.prop> props)
    {
        for (int i = 0; i < props.Count; i++)
        {
            var temp = props[i];
            // Ids not already held are ignored.
            if (player.props.ContainsKey(temp.id))
            {
                player.props[temp.id].quantity -= temp.quantity;
            }
        }
    }

    public void SetProp(List<S2CSprotoType.prop> props)
    {
        for (int i = 0; i < props.Count; i++)
        {
            var temp = props[i];
            // Only replaces entries already present; an unknown id is not added.
            if (player.props.ContainsKey(temp.id))
            {
                player.props[temp.id] = temp;
            }
        }
    }

    public void SendBagData()
    {
        NetSender.Send<C2SProtocol.req_backpack_data>(null, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_backpack_data.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                UnityEngine.Debug.Log("背包数据");
                for (int i = 0; i < rsp.props.Count; i++)
                {
                    // Only the entry with id 33 is read, and its expire_t goes through Linetime so
                    // the refresh message fires.
                    if (rsp.props[i].id == 33)
                    {
                        Linetime = rsp.props[i].expire_t;
                    }
                }
            }
        } );
    }

    public void req_pass_user_info(int level, int star)
    {
        C2SSprotoType.req_pass_user_info.request req = new C2SSprotoType.req_pass_user_info.request();
        List<C2SSprotoType.user_info_level> infolist = new List<C2SSprotoType.user_info_level>();
        var info = new C2SSprotoType.user_info_level();
        UnityEngine.Debug.Log("level  ++++++++++++++++ " + level);
        info.normal_level = level;
        info.normal_star = star;
        infolist.Add(info);
        req.level = infolist;

        // Levels and MaxLevel change before sending, so they are updated even if the upload fails.
        if (Levels.ContainsKey(level))
        {
            Levels[level] = info;
        }
        else
        {
            Levels.Add(level, info);
        }
        // MaxLevel only grows here: passing level 3 after level 5 leaves it at 5.
        if (MaxLevel < level)
        {
            MaxLevel = level;
        }
        
        //保存数据
        NetSender.Send<C2SProtocol.req_pass_user_info>(req, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_pass_user_info.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                UnityEngine.Debug.Log("上传成功");
            }
        } );
    }

    public Dictionary<int, C2SSprotoType.user_info_level> Levels { get => levels; set => levels = value; }
    public int MaxLevel { get => maxLevel; set => maxLevel = value; }
    public int GiftLevel { get => giftLevel; set => giftLevel = value; }

    /// <summary>
    /// 请求用户段位信息
    /// </summary>
    public void req_get_user_info()
    {
        NetSender.Send<C2SProtocol.req_get_user_info>(null, (rp)=> {
            var rsp = rp as C2SSprotoType.req_get_user_info.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                // An empty reply leaves Levels, MaxLevel and GiftLevel as they were.
                if (rsp.level.Count == 0)
                {
                    return;
                }
                UnityEngine.Debug.Log("同步成功");
                Dictionary <int, C2SSprotoType.user_info_level> levellist = new Dictionary<int, C2SSprotoType.user_info_level>();
                for (int i = 0; i < rsp.level.Count; i++)
                {
                    // A repeated level overwrites the earlier entry; MaxLevel never drops because
                    // only higher levels are written.
                    levellist[(int)rsp.level[i].normal_level] = rsp.level[i];
                    if ((int)rsp.level[i].normal_level > MaxLevel)
                    {
                        MaxLevel = (int)rsp.level[i].normal_level;
                    }
                    // state 1 is the value req_pass_level_gift sends; GiftLevel becomes one past
                    // the highest such level, e.g. levels 2 and 4 with state 1 give 5, and it is
                    // never lowered here.
                    if (rsp.level[i].state == 1)
                    {
                        if (GiftLevel < ((int)rsp.level[i].normal_level) + 1)
                        {
                            GiftLevel = ((int)rsp.level[i].normal_level) + 1;
                        }
                    }
                }
                UnityEngine.Debug.Log("++++++++++++level GiftLevel " + GiftLevel);
                Levels = levellist;
            }
        } );
    }

    /// <summary>
    /// 钻石领取
    /// </summary>
    public void req_report_gold(int gold, bool isReduce = false)
    {
        C2SSprotoType.req_report_gold.request req = new C2SSprotoType.req_report_gold.request();
        req.gold = gold.ToString();
        // A reduction is sent as a negative string, e.g. 50 becomes "-50"; Gold is then set from
        // the server total rather than adjusted locally.
        if (isReduce)
        {
            req.gold = "-" + gold.ToString();
        }
        NetSender.Send<C2SProtocol.req_report_gold>(req, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_report_gold.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                Gold = int.Parse(rsp.total_gold);
            }

        } );
    }

    public int ServerTime { 
        get { long serverTime;
            // Ticks are 100 ns units, so removing a fixed offset and dividing by 10^7 gives whole
            // UTC seconds; subtracting clientTime gives the seconds elapsed since the synced
            // request, which are added to the server reading. Example: server_time 1000,
            // client_time 500, now 530 gives 1030. Before any sync both fields are 0, so it
            // returns the local seconds.
            serverTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000 - clientTime;
            return this.serverTime + (int)serverTime;
            //返回时间
         } 
        set => serverTime = value; 
    }
    /// <summary>
    /// 请求服务器时间
    /// </summary>
    public void req_server_time()
    {
        C2SSprotoType.req_server_time.request req = new C2SSprotoType.req_server_time.request();
        // client_time uses the same seconds scale as the ServerTime getter, and the reply echoes
        // it back into clientTime.
        req.client_time = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
        NetSender.Send<C2SProtocol.req_server_time>(req, (rp)=> {
            var rsp = rp as C2SSprotoType.req_server_time.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                ServerTime = (int)rsp.server_time;
                clientTime = (int)rsp.client_time;
            }
        } );
    }


    public void req_pass_level_gift(int level)
    {
        UnityEngine.Debug.Log("level " + level);
        C2SSprotoType.req_pass_level_gift.request req = new C2SSprotoType.req_pass_level_gift.request();
        req.level = level;
        req.state = 1;
        // GiftLevel is advanced before the reply, by the same level + 1 rule that
        // req_get_user_info applies to state 1.
        GiftLevel = level + 1;
        NetSender.Send<C2SProtocol.req_pass_level_gift>(req, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_pass_level_gift.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                UnityEngine.Debug.Log("req_pass_level_gift: true");
            }
        } );
    }

    public void Clear()
    {
        // Resets the profile and level progress; isLoading, lastScene and the server time fields
        // keep their values.
        player = new Player();
        Levels = new Dictionary<int, C2SSprotoType.user_info_level>();
        MaxLevel = -1;
        GiftLevel = 0;
    }
}
