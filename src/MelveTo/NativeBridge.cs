/*
 * A single persistent Unity component that forwards game requests to the current Android activity
 * and receives its string callbacks. Awake keeps the first instance, destroys any later copy and
 * caches the activity, so every forwarding method relies on Awake having run first. Most public
 * methods call a Java method on the activity by name, some returning a string; handlers such as
 * OnLoginCallback and OnPayCallBack pass results on to model singletons. A web login path runs
 * GetAccessToken, then the IEGetToken and IEGetUnionId coroutines, building up loginJson until it
 * can be handed to OnLoginCallback.
 */
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using MelveTo;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using System.Collections.Generic;


namespace MelveTo
{
    public class NativeBridge : MonoBehaviour
    {
        private static NativeBridge _instance = null;
        public static NativeBridge Instance
        {
            get
            {
                return _instance;
            }
        }

        // Use this for initialization
        private void Awake()
        {
            // The first instance becomes the shared one; any later copy destroys its whole
            // GameObject at once and returns before it touches the Java objects.
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                DestroyImmediate(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);

            // currentActivity is the Java object every call below targets; without this step those
            // calls would fail on a null reference.
            ajc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = ajc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
           
        }

        void Start()
        {
            
        }

        public void InitSDK()
        {

        }


        /// <summary>
        /// 获取设备Id
        /// </summary>
        /// <returns></returns>
        public string GetDeviceId()
        {
            // Call<string> invokes the Java method by this exact name, case included, and returns
            // its string result.
            return currentActivity.Call<string>("GetAndroidId");
        }

        /// <summary>
        /// 获取SIM卡的设备IMEI
        /// </summary>
        /// <param name="slotId">0表示获取SIM卡IMEI  ，1表示获取第二张SIM卡的IMEI</param>
        /// <returns></returns>
        public string GetIMEI(int slotId)
        {
            return currentActivity.Call<string>("getIMEI", slotId);
        }

        /// <summary>
        /// 获取CDMA设备的MEID
        /// </summary>
        /// <returns></returns>
        public string GetMEID()
        {
            return currentActivity.Call<string>("getMEID");
        }

        /// <summary>
        /// 获取安装来源
        /// </summary>
        /// <returns></returns>
        public string GetInstallSource()
        {
            return currentActivity.Call<string>("GetInstallSource");
        }

        public void Login(string call)
        {
            Debug.Log("call " + call);
            // call names the Java method to invoke, so the caller picks which method runs; no
            // arguments are passed.
            currentActivity.Call(call);
        }

        private AndroidJavaClass ajc_UnityPlayer;
        private AndroidJavaObject currentActivity;

        private string WechatAPPID = "YOUR_WECHAT_APP_ID";
        private string WechatAPPSecret = "YOUR_WECHAT_APP_SECRET";
        private string QQAPPID = "YOUR_QQ_APP_ID";
        private string QQAPPKey = "YOUR_QQ_APP_KEY";

        private static string UrlWechatRedirect = "https://reg.gamehost.example/thirdparty/qq/callback.do";
        private static string UrlWechatGetCode = "https://open.weixin.qq.com/connect/qrconnect?appid={0}&redirect_uri={1}&response_type=code&scope=snsapi_login&state=STATE#wechat_redirect";
        private static string UrlWechatGetToken = "https://api.weixin.qq.com/sns/oauth2/access_token?appid={0}&secret={1}&code={2}&grant_type=authorization_code";
        private static string UrlWechatGetInfo = "https://api.weixin.qq.com/sns/userinfo?access_token={0}&openid={1}";
        private static string UrlQQRedirect = "https://reg.gamehost.example/thirdparty/qq/callback.do";
        private static string UrlQQGetCode = "  https://graph.qq.com/oauth2.0/authorize?response_type=code&client_id={0}&redirect_uri={1}&state=state";
        private static string UrlQQGetToken = "https://graph.qq.com/oauth2.0/token?grant_type=authorization_code&client_id={0}&client_secret={1}&code={2}&redirect_uri={3}";
        private static string UrlQQGetUnionId = "https://graph.qq.com/oauth2.0/me?access_token={0}&unionid=1";

        private GameObject Browserobj;
        /// <summary>
        /// Selects which URL templates and response formats the web login coroutines use; currType
        /// starts as Wechat.
        /// </summary>
        private enum WebLoginType
        {
            QQ = 0,
            Wechat,
        }


        private WebLoginType currType = WebLoginType.Wechat;

        /// <summary>
        /// Shared by GetAccessToken's coroutines: IEGetToken adds access_token and platform,
        /// IEGetUnionId adds unionid and openid, and the finished object is serialized for the
        /// login callback.
        /// </summary>
        private JsonData loginJson = new JsonData();

        /// <summary>
        ///  android 华为订单补偿
        /// </summary>
        public void HuaWeiReplacementOrder()
        {
            currentActivity.Call("ReplacementOrder");
        }

        public Texture2D DeCompress(Texture2D source)
        {
            // Blitting into a temporary uncompressed ARGB32 render texture lets pixels be read
            // back even when the source texture is compressed or not marked readable.
            RenderTexture renderTex = RenderTexture.GetTemporary(
                        source.width,
                        source.height,
                        0,
                        RenderTextureFormat.ARGB32,
                        RenderTextureReadWrite.Linear);

            Graphics.Blit(source, renderTex);
            // ReadPixels copies from whichever render texture is active, so the temporary one is
            // made active and the previous target is restored afterwards.
            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = renderTex;
            Texture2D readableText = new Texture2D(source.width, source.height);
            readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            readableText.Apply();
            RenderTexture.active = previous;
            // The temporary texture goes back to Unity's pool; the new Texture2D belongs to the
            // caller.
            RenderTexture.ReleaseTemporary(renderTex);
            return readableText;
        }

        public void ShareWebPage(int scene,string url,string title, string content,string img)
        {
            // img is a file name under Resources/UI/Icon without extension; the icon is made
            // readable and encoded as PNG bytes before it goes to Java with the other arguments.
            Texture2D sourceTexture2d = Resources.Load<Texture2D>("UI/Icon/" + img);
            byte[] tmp = DeCompress(sourceTexture2d).EncodeToPNG();
            currentActivity.Call("ShareWebPage", scene, url, title, content, tmp);
        }


        /// <summary>
        /// 退出
        /// </summary>
        public void Logout()
        {
            Debug.Log("logout");
            currentActivity.Call("Logout");
        }

        public void Exit()
        {
            Debug.Log("Exit");
            currentActivity.Call("Exit");
        }

        public void GdtFirstPay()
        {
            Debug.Log("GdtFirstPay");
            currentActivity.Call("GdtFirstPay");
        }

        public void Customer()
        {
            Debug.Log("Customer");
            currentActivity.Call("OnCustomer");
        }

        public void BindPhone()
        {
            Debug.Log("BindPhone");
            currentActivity.Call("bindPhone");
        }

        public void AlipayAuth()
        {
            Debug.Log("AlipayAuth");
            currentActivity.Call("auth");
        }

        public void Pay(string call, string order)
        {
            Debug.Log("order " + call + order);
            // As with Login, call names the Java method, here given the order string.
            currentActivity.Call(call, order);
        }

        public void HFPay( string order)
        {
            Debug.Log("order: "  + order);
            currentActivity.Call("HfPay", order);
        }

        public void ConfirmPayment()
        {
            currentActivity.Call("ConfirmPayment");
        }

        public void Share(string call, string para)
        {
            Debug.Log("share " + call + para);
            currentActivity.Call(call, para);
        }

        /// <summary>
        /// 安装apk
        /// </summary>
        /// <param name="apkPath"></param>
        public void InstallAPK(string apkPath)
        {
            Debug.Log("install apk " + apkPath);
            currentActivity.Call("InstallAPK", apkPath);
        }

        /// <summary>
        /// 上传玩家信息
        /// </summary>
        /// <param name="userInfo"></param>
        public void UploadUserInfo(string userInfo)
        {
            Debug.Log("upload user info " + userInfo);
            currentActivity.Call("UploadUserInfo", userInfo);
        }

        public string NativeCallNoArgs(string methed)
        {
            Debug.Log("native call " + methed);

            // Any activity method that takes no arguments and returns a string can be reached
            // through this by name.
            return currentActivity.Call<string>(methed);
        }

        public string NativeCallArgs1(string methed, string arg1)
        {
            Debug.Log("native call " + methed);

            return currentActivity.Call<string>(methed, arg1);
        }

        /// <summary>
        /// 复制文字到系统剪切板
        /// </summary>
        /// <param name="content"></param>
        public void CopyTextToClipboard( string content,bool showTip=true)
        {
            // The tip is shown first, on the Unity side, regardless of what the Java call does.
            if (showTip)
            {
                Singleton<UIManager>.Instance.ShowTips("复制成功", EnumTipType.Copy);
            }
            currentActivity.Call("CopyTextToClipboard", content);
        }

        /// <summary>
        /// 更新文件文件夹
        /// </summary>
        /// <param name="fileName"></param>
        public void UpdatePhoto(string fileName)
        {
            currentActivity.Call("scanFile", fileName);
        }


        /// <summary>
        /// IEGetUnionId also ends here, handing the serialized web login result to LoginModel.
        /// </summary>
        private void OnLoginCallback(string result) { 
            Debug.LogWarning("OnLoginCallback: " + result);
            Singleton<LoginModel>.Instance.LoginCallBack(result);
        }


        //alipay auth call back
        private void OnAlipayAuthCallBack(string result)
        {
            Debug.LogWarning("OnAlipayAuthCallBack: " + result);
            Singleton<PlayerModel>.Instance.AlipayAuth(result);
        }

        public void OnLogoutGame(string msg)
        {
        }

        public void OnOpenURL(string data)
        {

        }

        private void OnPayCallBack(string result)
        {
            Singleton<ShopModel>.Instance.PayCallBack(result);
        }

        private void OnReplacementOrder(string result)
        {
        }

        private void OnShareCallBack(string result)
        {

        }

        private void OnGameDot(string result)
        {

        }

        /// <summary>
        /// Receiving this callback quits the application, whatever result holds.
        /// </summary>
        private void OnExitCallBack(string result)
        {
            Application.Quit();
        }

        private void OnRefreshTokenCb(string result)
        {
            Debug.Log("刷新支付Token成功");
        }

        public void HideBrowserUI()
        {
            if (Browserobj != null)
            {
                Browserobj.SetActive(false);
            }
        }

        //web login callback
        public void GetAccessToken(string code)
        {
            // Codes that arrive while any other scene is active are ignored.
            if (SceneManager.GetActiveScene().name != "main")
                return;
			// The QQ template fills client_id, client_secret, code and redirect_uri; the Wechat
			// one fills appid, secret and code; IEGetToken handles either response.
			if (currType == WebLoginType.QQ)
            {
                StartCoroutine(IEGetToken(string.Format(UrlQQGetToken, QQAPPID, QQAPPKey, code, UrlQQRedirect)));
            }
            else if (currType == WebLoginType.Wechat)
            {
                StartCoroutine(IEGetToken(string.Format(UrlWechatGetToken, WechatAPPID, WechatAPPSecret, code)));
            }
        }


        /// <summary>
        ///  webview login callback
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        IEnumerator IEGetToken(string url)
        {
            Debug.Log("IEGetToken request");
            WWW www = new WWW(url);
            // Yielding the WWW object suspends the coroutine until the response has arrived.
            yield return www;
            Debug.Log("IEGetToken response received");
            if (currType == WebLoginType.QQ)
            {
                // The QQ reply is form-encoded, so splitting on '=' and '&' puts the first value
                // at index 1: access_token=ABC&expires_in=100 gives ABC.
                string accessToken = www.text.Split('=', '&')[1];
                loginJson["access_token"] = accessToken;
                loginJson["platform"] = "qq";
                StartCoroutine(IEGetUnionId(string.Format(UrlQQGetUnionId, accessToken)));
            }
            else if (currType == WebLoginType.Wechat)
            {
                JsonData jsonData = JsonMapper.ToObject(www.text);
                // Without access_token, for example on an error reply, the flow stops here and no
                // login callback is sent.
                if (jsonData.ContainsKey("access_token"))
                {
                    string accessToken = jsonData["access_token"].ToString();
                    loginJson["access_token"] = accessToken;
                    string openid = jsonData["openid"].ToString();
                    loginJson["platform"] = "weixin";
                    StartCoroutine(IEGetUnionId(string.Format(UrlWechatGetInfo, accessToken, openid)));
                }
            }
        }


        IEnumerator IEGetUnionId(string url)
        {

            Debug.Log("IEGetUnionId request");
            WWW www = new WWW(url);
            yield return www;
            Debug.Log("IEGetUnionId url:" + www.text);
            string url1 = www.text;
            if (currType == WebLoginType.QQ)
            {
                // The QQ reply wraps its JSON in parentheses, so index 1 of the split is the inner
                // object: callback( {...} ); yields the braces and their content.
                url1 = www.text.Split('(', ')')[1];
            }


            JsonData jsonData = JsonMapper.ToObject(url1);
            // Both unionid and openid must be present before the browser is hidden and the login
            // result is passed on; otherwise nothing further happens.
            if (jsonData.ContainsKey("unionid"))
            {
                loginJson["unionid"] = jsonData["unionid"].ToString();
                if (jsonData.ContainsKey("openid"))
                {
                    loginJson["openid"] = jsonData["openid"].ToString();
                    HideBrowserUI();
                    OnLoginCallback(JsonMapper.ToJson(loginJson));
                }
            }

        }

        public List<string> GetIpList(string defHostName)
        {
            List<string> list = new List<string>();
            string hostName = defHostName;
            // A null or empty name falls back to this machine's own host name.
            if (string.IsNullOrEmpty(hostName))
                hostName = Dns.GetHostName();
            try
            {
                IPAddress[] addressList = Dns.GetHostEntry(hostName).AddressList;
                for (int i = 0; i < addressList.Length; i++)
                {
                    // Only IPv4 addresses are kept and loopback ones are skipped, so a host with
                    // one loopback and one network IPv4 address yields a one-item list.
                    if (addressList[i].AddressFamily.Equals(AddressFamily.InterNetwork) && !IPAddress.IsLoopback(addressList[i]))
                    {
                        list.Add(addressList[i].ToString());
                    }
                }
            }
            catch
            {
                // Any lookup failure returns a list holding the given name itself, which is null
                // or empty when the machine's own name was used.
                list.Add(defHostName);
            }
            return list;
        }
    }
}
