/*
 * Runs the login screen. It finds its buttons, inputs and toggle by child path, wires their
 * handlers in OnStart, and loads the saved server address, port, account and token from
 * PlayerPrefs into the inputs, AppConst and LoginModel. Both login buttons share
 * PlayerModel.isLoading as a guard, show the mask, save the inputs through SetPlayerPrefs and pass
 * control to NativeBridge.Login. Update clears that guard after five seconds. A long press on the
 * exit button reveals the "Editor" debug group and stores a flag that selects the "QA" environment
 * on later starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MelveTo;
using System.Collections;
public class LoginPanelHandle : BaseUI
{
    #region 组件查找
    /// <summary>
    /// Each accessor below looks up its child by path on first read and caches it. If the child is
    /// missing, Find returns null and the chained GetComponent call throws.
    /// </summary>
    private Button loginBtn;
    public Button LoginBtn
    {
        get
        {
            if (loginBtn == null)
            {
                loginBtn = transform.Find("loginBtn").GetComponent<Button>();
            }

            return loginBtn;
        }
    }
    private Button exitBtn;
    public Button ExitBtn
    {
        get
        {
            if (exitBtn == null)
            {
                exitBtn = transform.Find("Exit").GetComponent<Button>();
            }

            return exitBtn;
        }
    }
    private Button kefuBtn;
    public Button KeFuBtn
    {
        get
        {
            if (kefuBtn == null)
            {
                kefuBtn = transform.Find("KeFu").GetComponent<Button>();
            }

            return kefuBtn;
        }
    }
    private Button yinsiBtn;
    public Button YinsiBtn
    {
        get
        {
            if (yinsiBtn == null)
            {
                yinsiBtn = transform.Find("agreeTogggle/yinsiBtn").GetComponent<Button>();
            }

            return yinsiBtn;
        }
    }
    private Button userBtn;
    public Button UserBtn
    {
        get
        {
            if (userBtn == null)
            {
                userBtn = transform.Find("agreeTogggle/userBtn").GetComponent<Button>();
            }

            return userBtn;
        }
    }
    private Button childrenBtn;
    public Button ChildrenBtn
    {
        get
        {
            if (childrenBtn == null)
            {
                childrenBtn = transform.Find("agreeTogggle/childrenBtn").GetComponent<Button>();
            }

            return childrenBtn;
        }
    }
    /// <summary>
    /// Shown while a login is pending. Update hides it after the five-second timeout, or once
    /// loading is off and one second has passed.
    /// </summary>
    private GameObject mask;
    public GameObject Mask
    {
        get
        {
            if (mask == null)
            {
                mask = transform.Find("mask").gameObject;
            }

            return mask;
        }
    }
    /// <summary>
    /// Every field under "Editor" belongs to the debug group that ShowEditor hides in "PRO". The
    /// inputs can still be read while hidden, so SetPlayerPrefs always saves their contents.
    /// </summary>
    private Button fastBtn;
    public Button FastBtn
    {
        get
        {
            if (fastBtn == null)
            {
                fastBtn = transform.Find("Editor/fastBtn").GetComponent<Button>();
            }

            return fastBtn;
        }
    }
    private InputField inputID;
    public InputField InputID
    {
        get
        {
            if (inputID == null)
            {
                inputID = transform.Find("Editor/InputID").GetComponent<InputField>();
            }

            return inputID;
        }
    }
    private InputField inputToken;
    public InputField InputToken
    {
        get
        {
            if (inputToken == null)
            {
                inputToken = transform.Find("Editor/InputToken").GetComponent<InputField>();
            }

            return inputToken;
        }
    }
    private InputField inputIP;
    public InputField InputIP
    {
        get
        {
            if (inputIP == null)
            {
                inputIP = transform.Find("Editor/InputIP").GetComponent<InputField>();
            }

            return inputIP;
        }
    }
    private InputField inputPost;
    public InputField InputPost
    {
        get
        {
            if (inputPost == null)
            {
                inputPost = transform.Find("Editor/InputPost").GetComponent<InputField>();
            }

            return inputPost;
        }
    }

    /// <summary>
    /// The three link buttons are children of this toggle's object, so they share its visibility.
    /// </summary>
    private Toggle agreeTog;

    public Toggle AgreeTog
    {
        get
        {
            if (agreeTog == null)
            {
                agreeTog = transform.Find("agreeTogggle").GetComponent<Toggle>();
            }

            return agreeTog;
        }
    }

    /// <summary>
    /// Set again from GameManager on each login click instead of once at start.
    /// </summary>
    public NativeBridge NB;
    #endregion

    protected override int UIOrder
    {
        get { return 0; }
    }

    protected override EnumAnimationType AnimType
    {
        get { return EnumAnimationType.None; }
    }

    public override EnumUIType GetUIType()
    {
        return EnumUIType.LoginPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        // Added here and removed in OnDestroy, so the toggle reloads from PlayerPrefs whenever
        // "UPDATE_AGREEMENT" is broadcast while the panel exists.
        Singleton<MessageCenter>.Instance.AddListener("UPDATE_AGREEMENT", SetAgreeTog);
    }

    protected override void OnStart()
    {
        // This flag is stored by the long press below. It must be read before ShowEditor, so that
        // the debug group stays visible after a restart.
        if (PlayerPrefs.GetInt("tta_xp_dfw_g", 0) == 1)
        {
            AppConst.Environment = "QA";
        }
        // These public fields are assigned in code, which replaces any value set in the inspector.
        DeviceId = transform.Find("Editor/code").GetComponent<InputField>();
        DeviceId.text = GameManager._Instance.NativeBridge.GetDeviceId();
        sdkLogin = transform.Find("sdkBtn").GetComponent<Button>();
        version = transform.Find("Version").GetComponent<Text>();
        // LoginBtn is already a Button, so GetComponent<Button> returns that same component.
        LoginBtn.GetComponent<Button>().onClick.AddListener(GameLogin);
        FastBtn.GetComponent<Button>().onClick.AddListener(FastLogin);
        ExitBtn.GetComponent<Button>().onClick.AddListener(ExitGame);
        YinsiBtn.GetComponent<Button>().onClick.AddListener(OpenYinSi);
        UserBtn.GetComponent<Button>().onClick.AddListener(OpenUser);
        ChildrenBtn.GetComponent<Button>().onClick.AddListener(OpenChildren);
        pointDown = ExitBtn.GetComponent<ButtonPointDown>();
        // onPressUp receives the press duration. A value of 16 unlocks the debug group, while
        // exactly 15 does nothing.
        pointDown.onPressUp = (float time) => {
            if (time > 15)
            {
                transform.Find("Editor").gameObject.SetActive(true);
                PlayerPrefs.SetInt("tta_xp_dfw_g", 1);
                AppConst.Environment = "QA";
                // The values are copied into the inputs so that the next SetPlayerPrefs saves
                // them.
                AppConst.SocketAddress = GameManager.GetIp();
                AppConst.SocketPort = GameManager.GetPort();
                InputIP.text = AppConst.SocketAddress;
                InputPost.text = AppConst.SocketPort.ToString();
            }
        };
        // Order matters here. ShowEditor sets the socket values from GameManager, then
        // GetPlayerPrefs replaces them with any saved values, so saved entries take priority.
        ShowEditor();
        AgreeTog.onValueChanged.AddListener(AgreeXiYi);
        KeFuBtn.onClick.AddListener(OpenKeFu);
        GetPlayerPrefs();
        ShowDefault();
        WebPost.Instance.Post((int)WebPost.Platform.kLoginIn);
        // GetInt without a default returns 0 for a missing key, so the agreement panel opens
        // whenever this key is absent or stored as 0.
        if (PlayerPrefs.GetInt("popAgreeMent") == 0)
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.AgreementPanel);
        }
        // Clears any leftover loading flag so the login buttons respond, and so Update starts in
        // its idle branch.
        Singleton<PlayerModel>.Instance.isLoading = false;
        sdkLogin.onClick.AddListener(SDKLogin);
        ShowBtn();
        version.text = AppConst.AppVersion;
        // The fast login button stays hidden even when the Editor group is shown.
        FastBtn.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Exactly one login button ends up visible. LoginBtn (WeixinLogin) shows when
    /// GameManager.IsDefault() is true, and sdkLogin (QuickLogin) shows otherwise.
    /// </summary>
    void ShowBtn()
    {
        LoginBtn.gameObject.SetActive(false);
        sdkLogin.gameObject.SetActive(false);
        if (GameManager.IsDefault())
        {
            LoginBtn.gameObject.SetActive(true);
        }

        if (!GameManager.IsDefault())
        {
            sdkLogin.gameObject.SetActive(true);
        }
    }

    void ShowEditor()
    {
        // The debug group is shown in every environment except "PRO". The socket address and port
        // are reset from GameManager on each call.
        if (AppConst.Environment == "PRO")
        {
            transform.Find("Editor").gameObject.SetActive(false);
        }
        else {
            transform.Find("Editor").gameObject.SetActive(true);
        }
        AppConst.SocketAddress = GameManager.GetIp();
        AppConst.SocketPort = GameManager.GetPort();
    }

    void ShowDefault()
    {
        // Any stored value other than 1 leaves the toggle off, including a missing key, which
        // reads as 0.
        AgreeTog.isOn = PlayerPrefs.GetInt("Agree_XiYi") == 1 ? true : false;
    }

    void SetAgreeTog(Message msg)
    {
        AgreeTog.isOn = PlayerPrefs.GetInt("Agree_XiYi") == 1 ? true : false;
    }

    IEnumerable ServerConnet()
    {
        yield return null;
    }

    void GameLogin()
    {
        // isLoading blocks repeated taps. Resetting totaltime makes Update's five-second timeout
        // count from this click.
        if (Singleton<PlayerModel>.Instance.isLoading)
        {
            return;
        }
        Singleton<PlayerModel>.Instance.isLoading = true;
        totaltime = 0;
        Mask.SetActive(true);
        NB = GameManager._Instance.NativeBridge;
        // The inputs are saved to AppConst and LoginModel before NB.Login, so any edits to
        // address, port, account or token take effect for this login.
        SetPlayerPrefs();
        WebPost.Instance.Post((int)WebPost.Platform.kShowIDViciFangchenmi);
        NB.Login("WeixinLogin");
    }

    void FastLogin()
    {
        
        // Unlike the other two login paths, this one neither checks nor sets isLoading or the
        // mask, and it logs in through LoginModel.FastLogin instead of NativeBridge.
        GameSwitchMgr._instance.UpdateSwitch();
        SetPlayerPrefs();
        Singleton<LoginModel>.Instance.account_id = InputID.text;
        Singleton<LoginModel>.Instance.FastLogin();
    }

    void SDKLogin()
    {
        // This runs before the guard, so the switch update also happens on a tap that the guard
        // rejects.
        GameSwitchMgr._instance.UpdateSwitch();
        if (Singleton<PlayerModel>.Instance.isLoading)
        {
            return;
        }
        Singleton<PlayerModel>.Instance.isLoading = true;
        totaltime = 0;
        Mask.SetActive(true);

        NB = GameManager._Instance.NativeBridge;
        SetPlayerPrefs();
        NB.Login("QuickLogin");
    }

    void ExitGame()
    {
        // In the "DEFAULT" execute environment, quitting first asks for confirmation in a tip
        // panel that has a cancel button. Any other environment hands the exit to the native side.
        if (AppConst.ExcuteEnvironment == "DEFAULT")
        {
            Tip tip = new Tip();
            tip.text = "确认退出游戏";
            tip.okAction = () => {
                Application.Quit();
            };
            tip.showCanelBtn = true;
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
        }
        else
        {
            GameManager._Instance.NativeBridge.Exit();
        }
    }

    /// <summary>
    /// This and the next two handlers open a fixed web page in the system browser.
    /// </summary>
    void OpenYinSi()
    {
        Application.OpenURL("http://app.example/secret");
    }
    void OpenUser()
    {
        Application.OpenURL("http://app.example/user");
    }

    void OpenChildren()
    {
        Application.OpenURL("http://app.example/children/");
    }

    void OpenKeFu()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.CustomerPanel);
    }

    void AgreeXiYi(bool isOn)
    {
        // Stores 1 or 0 under the key that ShowDefault and SetAgreeTog read. When SetAgreeTog
        // changes isOn, Unity fires onValueChanged, so this handler runs again and posts the
        // matching event.
        int b = isOn == true ? 1 : 0;
        if (isOn) {
            WebPost.Instance.Post((int)WebPost.Platform.kClickAgree);
        }
        else
        {
            WebPost.Instance.Post((int)WebPost.Platform.kClickDisAgree);
        }
        PlayerPrefs.SetInt("Agree_XiYi", b);
    }

    void GetPlayerPrefs()
    {
        // GetString returns an empty string for a missing key, so each empty entry falls back to a
        // current or random value.
        string ip = PlayerPrefs.GetString("bubble_ip");
        if (ip != string.Empty)
        {
            InputIP.text = ip;
            AppConst.SocketAddress = ip;
        }
        else
        {
            InputIP.text = AppConst.SocketAddress;
        }

        string post = PlayerPrefs.GetString("bubble_post");
        if (post != string.Empty)
        {
            InputPost.text = post;
            // int.Parse throws on a saved port that is not numeric.
            AppConst.SocketPort = int.Parse(post);
        }
        else
        {
            InputPost.text = AppConst.SocketPort.ToString();
        }

        string account_id = PlayerPrefs.GetString("bubble_accountID");
        if (account_id != string.Empty)
        {
            InputID.text = account_id;
            Singleton<LoginModel>.Instance.account_id = account_id;
        }
        else
        {
            // Random.Range with ints excludes the maximum, giving values from 100 to 9999. These
            // fallbacks only fill the inputs and reach LoginModel when SetPlayerPrefs runs.
            InputID.text = Random.Range(100, 10000).ToString();
        }

        string token = PlayerPrefs.GetString("bubble_tokenID");
        if (token != string.Empty)
        {
            InputToken.text = token;
            Singleton<LoginModel>.Instance.token = token;
        }
        else
        {
            InputToken.text = Random.Range(100, 10000).ToString();
        }
    }

    void SetPlayerPrefs()
    {
		Debug.Log( InputIP.text );
        // Each input is written both to PlayerPrefs and to live state. If the port text is not
        // numeric, int.Parse throws after the address has already been saved, and before the
        // account and token are saved.
        PlayerPrefs.SetString("bubble_ip", InputIP.text);
        AppConst.SocketAddress = InputIP.text;
        PlayerPrefs.SetString("bubble_post", InputPost.text);
        AppConst.SocketPort = int.Parse(InputPost.text);
        PlayerPrefs.SetString("bubble_accountID", InputID.text);
        Singleton<LoginModel>.Instance.account_id = InputID.text;
        PlayerPrefs.SetString("bubble_tokenID", InputToken.text);
        Singleton<LoginModel>.Instance.token = InputToken.text;
    }

    /// <summary>
    /// Shared by both branches of Update and reset by each login click.
    /// </summary>
    float totaltime = 0;
    void Update()
    {
        if (Singleton<PlayerModel>.Instance.isLoading)
        {
            // While a login is pending, the time accumulates. Once it passes 5, the mask and flag
            // are cleared so the screen can be used again.
            totaltime += Time.deltaTime;
            if (totaltime > 5)
            {
                Mask.SetActive(false);
                Singleton<PlayerModel>.Instance.isLoading = false;
                totaltime = 0;
            }
        }
        else {

            // In the idle branch the counter is never reset. Once past one second, the
            // customer-service check and the mask hide therefore run every frame.
            totaltime += Time.deltaTime;
            if (totaltime > 1)
            {
                if (GameSwitchMgr._instance.IsFunctionOpen((int)FuncSwitchState.kSwtichKeFu))
                {
                    KeFuBtn.gameObject.SetActive(true);
                }
                else
                {
                    // When the feature is closed, the button's object is passed to GameSwitchMgr
                    // instead of being shown here.
                    GameSwitchMgr._instance.SetSwitchObj((int)FuncSwitchState.kSwtichKeFu, KeFuBtn.gameObject);
                }

                Mask.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_AGREEMENT", SetAgreeTog);
    }

    /// <summary>
    /// ButtonPointDown component on the exit button, assigned in OnStart. It reports press duration
    /// for the debug unlock.
    /// </summary>
    public ButtonPointDown pointDown;

    #region sdk
    public InputField DeviceId;

    public Text version;

    public Button sdkLogin;
    #endregion
}
