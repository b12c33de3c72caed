/*
 * Singleton that holds login credentials and drives login to the game server. A platform SDK
 * result arrives as JSON in LoginCallBack, which either logs out or, for weixin and quicksdk,
 * copies the account id and token into the fields and calls SendLogin. FastLogin sends the preset
 * field values instead. SendLogin aborts unless the agreement preference is set. Otherwise it
 * connects, sends the client key and builds the login request with device info, and on success
 * loads user data and routes through IsRealName. isLogin makes LoginCallBack ignore later login
 * results until Clear resets it.
 */
using UnityEngine;
using LitJson;
using Sproto;

public class LoginModel : Singleton<LoginModel>
{
    public bool isLogin = false;
    public string account_type = "fastlogin";
    public string account_id = "z1";
    public string token = "z1";
    public string appver = "1.1.1.1";

    public string channelName;
    public string deviceId;

    public string channelId = AppConst.ChannelCode;

    public JsonData device = new JsonData();

    /// <summary>
    /// One request object is reused for every attempt and filled from the public fields right
    /// before sending.
    /// </summary>
    C2SSprotoType.login.request req = new C2SSprotoType.login.request();
    public void InitFastLogin()
    {
        req.account_type = account_type;
        req.openid = account_id;
        req.token = token;
        req.appver = appver;
    }
    //发起登录pb-
    public void SendLogin()
    {
        // Without the stored agreement flag equal to 1 the login stops here; the tip is shown, UI
        // input is re-enabled and isLoading cleared, since no response handler will run to restore
        // them.
        if (PlayerPrefs.GetInt("Agree_XiYi") != 1)
        {
            Singleton<UIManager>.Instance.ShowTips("请勾选协议后再进行登录", EnumTipType.Login_Select);
            UIUtil.ActiveUIEventSystem(true);
            Singleton<PlayerModel>.Instance.isLoading = false;
            return;
        }

        Debug.Log("SendLogin server ");
        // Connects and sends the client key before the login request is queued.
        this.LoginServer();
        //发送客户端的秘钥
        Singleton<MessageManager>.Instance.SendClientKey();
        req.account_type = account_type;
        req.openid = account_id;
        req.token = token;
        req.appver = appver;

        JsonData deviceinfo = new JsonData();
        deviceinfo["ChannelId"] = AppConst.ChannelCode;
        deviceinfo["deviceModel"] = SystemInfo.deviceModel;
        deviceinfo["androidid"] = GameManager._Instance.NativeBridge.GetDeviceId();
        int os_type = UIUtil.GetDeviceType();
        string os_version = SystemInfo.operatingSystem;

        //Android10.API-29
        if(os_type==1)//安卓设备获取系统版本号
        {
            int index = os_version.IndexOf("API");
            if (index >= 0)//获取系统API版本号
            {
                // Keeps at most six characters from API, e.g. "Android OS 10 / API-29 (QKQ1)"
                // gives "API-29"; Min keeps a short tail such as "API-2" from running past the
                // end.
                os_version = os_version.Substring(index, Mathf.Min(6, os_version.Length - index));
            }
        }


        deviceinfo["os_version"] = os_version;
        deviceinfo["os_type"] = os_type;
        req.device_info = deviceinfo.ToJson();


        JsonData extra = new JsonData();
        extra["playerLevel"] = 1;
        req.extra = extra.ToJson();
        // Input stays blocked until the response handler re-enables it, which it does on both
        // success and failure.
        UIUtil.ActiveUIEventSystem(false);
        NetSender.Send<C2SProtocol.login>(req, new RpcRspHandler(rsp =>
        {
            C2SSprotoType.login.response resp = rsp as C2SSprotoType.login.response;
            if (resp.error_code == 100000)
            {
                isLogin = true;
                Singleton<PlayerModel>.Instance.SetUserData(resp);

                Singleton<PlayerModel>.Instance.SendBagData();
                Singleton<PlayerModel>.Instance.req_get_user_info();
                Singleton<PlayerModel>.Instance.req_server_time();

                IsRealName();
            }
            else
            {
                // On failure the connection is closed and model data cleared before the tip, so a
                // retry begins with a new connection.
                Singleton<NetWork>.Instance.Close();
                Singleton<ModelManager>.Instance.ClearAllData();

                Tip pTip = new Tip();
                // Error 101018 shows the server's own error_msg; other codes go through the local
                // error table.
                if (resp.error_code == 101018)
                {
                    pTip.text = resp.error_msg;
                }
                else
                {
                    pTip.text = Singleton<ErrorCodeModel>.Instance.ErrorMessage(resp.error_code);
                }
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, pTip);
            }
            UIUtil.ActiveUIEventSystem(true);
            Singleton<PlayerModel>.Instance.isLoading = false;
        }));
    }

    public void IsRealName()
    {
        if (Singleton<PlayerModel>.Instance.Authentication)
        {
            // Authenticated players return to the last scene only if it was Play or Endless; any
            // other scene sends them to Main.
            if (Singleton<PlayerModel>.Instance.lastScene == EnumSceneType.Play || Singleton<PlayerModel>.Instance.lastScene == EnumSceneType.Endless)
                GameManager._Instance.ChangeScene(Singleton<PlayerModel>.Instance.lastScene);
            else
                GameManager._Instance.ChangeScene(EnumSceneType.Main);
            
        }else{
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.RealNamePanel);
        }

    }

    public void LoginServer()
    {
        LuaFramework.NetworkManager _network = AppFacade.Instance.GetManager<LuaFramework.NetworkManager>("NetworkManager");
        if (_network.Socket == null)
        {
            // Init runs only when no socket exists; SendConnect runs on every call.
            _network.InitNet(2);
        }
        _network.SendConnect();
    }

    public void FastLogin()
    {
        InitFastLogin();
        SendLogin();
    }

    public void LoginCallBack(string result)
    {
        Debug.Log("LoginCallBack1");
        UIUtil.ActiveUIEventSystem(true);
        Debug.Log("LoginCallBack2");
        JsonData jd = JsonMapper.ToObject(result);
        // The Logout check comes before the isLogin check, so logout works while logged in.
        if (jd.ContainsKey("Logout"))
        {
            Singleton<PlayerModel>.Instance.LogOut();
            return;
        }

        // Once logged in, further login results are ignored, so a repeated SDK callback cannot
        // send a second login.
        if (isLogin) return;

        var platform = jd["platform"].ToString();
        // An unknown platform sends nothing but still has isLoading cleared below.
        switch (platform)
        {
            case "weixin":
                this.WXLogin(jd);
                break;
            case "quicksdk":
                this.QuickLogin(jd);
                break;
        }
        Singleton<PlayerModel>.Instance.isLoading = false;
    }

    public void WXLogin(JsonData result)
    {
        // 登录成功
        if (result.ContainsKey("openid") && result.ContainsKey("access_token"))
        {
            Debug.Log("WXLogin1");
            account_id = result["openid"].ToString();
            token = result["access_token"].ToString();
            account_type = "wc";
            channelId = AppConst.ChannelCode;
            channelName = "weixin";
            deviceId = result["androidId"].ToString();
            //直接登录游戏服务器
            this.SendLogin();
        }
        else
        {
            Debug.Log("WXLogin2");
            // 登录失败
            string err = result["errmsg"].ToString();
            UnityEngine.Debug.LogWarning("errmsg");

            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip { text = err });
            UIUtil.ActiveUIEventSystem(true);
        }
    }

    public void QuickLogin(JsonData result)
    {
        // 登录成功
        if (result.ContainsKey("userid") && result.ContainsKey("access_token"))
        {
            Debug.Log("QuickLogin1");
            account_id = result["userid"].ToString();
            token = result["access_token"].ToString();
            account_type = "quicksdk";
            channelId = AppConst.ChannelCode;
            channelName = "quicksdk";
            deviceId = result["androidId"].ToString();
            //直接登录游戏服务器
            this.SendLogin();
        }
        else
        {
            Debug.Log("QuickLogin2");
            // 登录失败
            string err = result["errmsg"].ToString();
            UnityEngine.Debug.LogWarning("errmsg");

            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip { text = err });
            UIUtil.ActiveUIEventSystem(true);
        }
    }

    //退出登录
    public void Clear()
    {
        // Only isLogin is reset; the credential fields keep their last values.
        this.isLogin = false;
    }

}
