using Firebase.Analytics;
using Firebase.Messaging;
using LuaFramework;
using P31RestKit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;

public class Main : MonoBehaviour
{
    [Header("显示报错日志.")]
    public bool ShowErrorLog = true;

    [Header("显示实名认证.")]
    public bool ShowRealName = true;

    private static Main _instance;
    public static Main Instance
    {
        get
        {
            return _instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void Awake()
    {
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
        Debug.Log("-----InitNet------");

        if (AppConst.Environment != "PRO")
        {
            LOG.RegLogHander(true);
        }

        AppFacade.Instance.StartUp();
        AppFacade.Instance.AddManager<NetworkManager>("NetworkManager");
        AppFacade.Instance.AddManager<GameSwitchMgr>("GameSwitchMgr");

        InitNet();
        GetDeviceInformation();
        ConfigManager.Init();
        StartCoroutine(LoadConfig());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitNet()
    {
        NetSender.Init();
        NetReceiver.Init();
        Singleton<NetWork>.Instance.Start();
    }

    private void GetDeviceInformation()
    {
        string deviceModel = SystemInfo.deviceModel;
        string systemHK = SystemInfo.operatingSystem;
        UIUtil.DEVICE_NAME dEVICE_NAME = UIUtil.DEVICE_NAME.OTHERS;
        UIUtil.DEVICE_TYPE dEVICE_TYPE = UIUtil.DEVICE_TYPE.OTHERS;

        dEVICE_TYPE = UIUtil.DEVICE_TYPE.ANDROID;
#if UNITY_ANDROID
        dEVICE_TYPE = UIUtil.DEVICE_TYPE.ANDROID;
#endif
#if UNITY_IOS
        dEVICE_TYPE = UIUtil.DEVICE_TYPE.IOS;
#endif
        if (!string.IsNullOrEmpty(deviceModel) && deviceModel.Length > 9 && deviceModel.Contains("Xiaomi"))
        {
            dEVICE_NAME = UIUtil.DEVICE_NAME.XIAOMI;
        }
        UIUtil.SetDeviceInformation(dEVICE_NAME, dEVICE_TYPE);
    }

    IEnumerator LoadConfig()
    {
        string sConfig = "/config.txt";
        var sPath = Application.streamingAssetsPath + sConfig;

        string content = "";
        var www = new WWW(sPath);
        yield return www;
        content = www.text;

        try
        {
            InitConfig(content);
        }
        catch (Exception ex)
        {
            Debug.LogError("AppMain.LoadConfig err " + ex);
        }

        yield return null;
    }

    public void InitConfig(string content)
    {
        var jd = (LitJson.JsonData)LitJson.JsonMapper.ToObject(content);

        AppConst.Channel = (string)jd["Channel"];
        AppConst.ChannelCode = (string)jd["ChannelCode"];
        AppConst.ExcuteEnvironment = (string)jd["ExcuteEnvironment"];

        if (jd.ContainsKey("Version"))
        {
            AppConst.AppVersion = (string)jd["Version"];
        }

        GameSwitchMgr._instance.UpdateSwitch();
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.LoginPanel);
    }
}
