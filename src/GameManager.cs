/*
 * Central scene object that finds shared scene objects on first use and caches them, moves between
 * scenes through an intermediate Loading scene, turns the Escape key into a quit, logout or return
 * prompt based on the active scene, and shows or hides play-time input and UI. A scene change runs
 * ChangeScene then LoadingScene, which saves the previous scene in PlayerModel and passes the
 * target through AppConst.NextScene. GetIp and GetPort pick the server endpoint from
 * AppConst.Environment and AppConst.ExcuteEnvironment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using MelveTo;
using LuaInterface;

public class GameManager : BaseManager
{
    static GameManager _instance;
    public static GameManager _Instance
    {
        get
        {
            // Uses a GameManager already in the scene if there is one; only when none exists does
            // it add one to the object named GameManager. If that object is missing,
            // GameObject.Find returns null and AddComponent throws.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
                if (_instance == null)
                {
                    _instance = GameObject.Find("GameManager").AddComponent<GameManager>();
                }
            }
            return _instance;
        }
    }
    private RectTransform uiParent;
    public RectTransform UIParent
    {
        get
        {
            // The child named UIParent is looked up once and cached; the lookup runs again while
            // the cached value is still null.
            if (uiParent == null)
            {
                uiParent = UnityHelper.GetTheChildComponent<RectTransform>(gameObject, "UIParent");
            }
            return uiParent;
        }
    }
    private NativeBridge nativeBridge;
    public NativeBridge NativeBridge
    {
        get
        {
            // Looks up the Game-SDK object on first use and caches its NativeBridge. The lookup
            // runs again while the cached value is null.
            if (nativeBridge == null)
            {
                nativeBridge = GameObject.Find("Game-SDK").GetComponent<NativeBridge>();
            }
            return nativeBridge;
        }
    }
    public GamePlayer Player;
    public void StartGame()
    {
        ModuleManager.Instance.RegisterAllModules();
    }
    public bool IsEndlessModel
    {
        get { return AppConst.CurScene == 4; }
    }


    public void SetPlayCollider( bool isOn) {
        // Acts only when AppConst.CurScene is 3 or 4. GameObject.Find returns only active objects,
        // so a missing or inactive path ends the null-conditional chain and that object is
        // skipped.
        if (AppConst.CurScene == 3 || AppConst.CurScene == 4)
        {

            var go = GameObject.Find("3.GameScene/PlayScene/Form/PuzzleCtrl")?.transform.Find("PlayTouchArea")?.gameObject;
            if (go != null)
            {
                go.SetActive(isOn);
            }
            var go1 = GameObject.Find("3.GameScene/LevelScene/Form")?.transform.Find("CameraAnchor")?.gameObject;
            if (go1 != null)
            {
                go1.SetActive(isOn);
            }
        }
    }

    public void SetPlayLine(bool isOn)
    {
        if (AppConst.CurScene == 3 || AppConst.CurScene == 4)
        {
            var go = GameObject.Find("3.GameScene/PlayScene/Form/PuzzleCtrl/boardPivot/Board/shooterBoard/directions");
            if (go != null)
            {
                go.SetActive(isOn);
            }
        }
    }

    public void ChangeScene(EnumSceneType sceneType, Action callback = null)
    {
        Scene.ClearAllPop();
        // The callback is only stored in scenecallback here; LoadingScene does not call it.
        scenecallback = callback;
        StartCoroutine(LoadingScene(sceneType));
    }
    public Action scenecallback;
    AsyncOperation asyncOp;
    IEnumerator LoadingScene(EnumSceneType sceneType)
    {
        // The previous scene must be saved before CurScene is overwritten with Loading.
        Singleton<PlayerModel>.Instance.lastScene = (EnumSceneType)AppConst.CurScene;
        AppConst.CurScene = (int)EnumSceneType.Loading;
        // A request for the scene already held in NextScene is dropped. CurScene has already been
        // set to Loading by then and stays that way.
        if (AppConst.NextScene == (int)sceneType)
        {
            Debug.Log(  "重复加载场景");
            yield break;
        }
        AppConst.NextScene = (int)sceneType;
        // The Loading scene is always loaded first. The real target reaches it only through
        // AppConst.NextScene.
        asyncOp = SceneManager.LoadSceneAsync("Loading");
        yield return asyncOp;
        if (asyncOp.isDone)
        {
            asyncOp.allowSceneActivation = true;
            Singleton<UIManager>.Instance.CloseUIAll();
        }
    }
    /// <summary>
    /// 监听返回键
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            var s = GetSceneType();
            Debug.Log(s);
            switch (s)
            {
                case EnumSceneType.Login:
                    // In the DEFAULT environment the game shows its own quit confirmation. Every
                    // other environment hands the exit to the native bridge.
                    if (AppConst.ExcuteEnvironment == "DEFAULT")
                    {
                        Tip tip = new Tip();
                        tip.text = "确认退出游戏";
                        tip.okAction = delegate
                        {
                            Application.Quit();
                        };
                        tip.showCanelBtn = true;
                        Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
                    }
                    else
                    {
                        _Instance.NativeBridge.Exit();
                    }
                    break;
                case EnumSceneType.Main:
                    Tip tip1 = new Tip();
                    tip1.text = "是否返回登录界面";
                    tip1.okAction = delegate
                    {
                        Singleton<PlayerModel>.Instance.LogOut();
                    };
                    tip1.showCanelBtn = true;
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip1);
                    break;
                // Play and Endless both offer a return to Main through ChangeScene, so a confirmed
                // return goes through the Loading scene.
                case EnumSceneType.Play:
                case EnumSceneType.Endless:
                    Tip tip2 = new Tip();
                    tip2.text = "是否返回大厅";
                    tip2.okAction = delegate
                    {
                        _Instance.ChangeScene(EnumSceneType.Main);
                    };
                    tip2.showCanelBtn = true;
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip2);
                    break;
            }
        }
    }
    public EnumSceneType GetSceneType()
    {
        EnumSceneType sceneType = EnumSceneType.None;
        // Any scene name not listed leaves None, and Update's switch has no case for None, so
        // Escape does nothing there.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Login":
                sceneType = EnumSceneType.Login;
                break;
            case "Loading":
                sceneType = EnumSceneType.Loading;
                break;
            case "Main":
                sceneType = EnumSceneType.Main;
                break;
            case "Play":
                sceneType = EnumSceneType.Play;
                break;
            case "Endless":
                sceneType = EnumSceneType.Endless;
                break;
        }
        return sceneType;
    }

    public void SetTaskUIState(bool isShow)
    {
        // With isShow false, TaskGridPanel, LinePanel and NormalMainPanel are closed and
        // PlayMainPanel is only deactivated, so it keeps its state. With isShow true,
        // PlayMainPanel is reactivated if it exists and TaskGridPanel is opened.
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.TaskGridPanel) && isShow == false)
        {
            Singleton<UIManager>.Instance.CloseUI(EnumUIType.TaskGridPanel);
        }
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.PlayMainPanel) && isShow == false)
        {
            Singleton<UIManager>.Instance.GetUIObject(EnumUIType.PlayMainPanel).SetActive(false);
        }
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.PlayMainPanel) && isShow == true)
        {
            Singleton<UIManager>.Instance.GetUIObject(EnumUIType.PlayMainPanel).SetActive(true);
        }
        if (isShow)
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.TaskGridPanel);
        }
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.LinePanel) && isShow == false)
        {
            Singleton<UIManager>.Instance.CloseUI(EnumUIType.LinePanel);
        }
        // LinePanel opens only when the PlayScene object is active and the FullScreenAssist switch
        // is open. GameSwitchMgr treats an unloaded or empty switch table as open.
        if (isShow && GameObject.Find("3.GameScene/PlayScene") && GameSwitchMgr._instance.IsFunctionOpen((int)game_switch.FullScreenAssist))
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.LinePanel);
        }
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.NormalMainPanel) && isShow == false)
        {
            Singleton<UIManager>.Instance.CloseUI(EnumUIType.NormalMainPanel);
        }
        // NormalMainPanel is reopened only when the LevelScene object is active.
        if (isShow && GameObject.Find("3.GameScene/LevelScene"))
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.NormalMainPanel);
        }
    }

    public static string GetIp() {
        // There are three cases: PRO with DEFAULT, PRO with any other environment, and everything
        // that is not PRO.
        string ip = "login-c.gameserver.example";
        if (AppConst.Environment == "PRO")
        {
            if (AppConst.ExcuteEnvironment == "DEFAULT")
            {
                ip = "login-o.gameserver.example";
            }
            else
            { ip = "login-c.gameserver.example"; }
        }
        else
        { ip = "203.0.113.10"; }
        return ip;
    }

    public static int  GetPort()
    {
        // For example, PRO with DEFAULT gives 8894, PRO with another environment gives 8892, and
        // any non-PRO environment gives 8889.
        int ip = 8892;
        if (AppConst.Environment == "PRO")
        {
            if (AppConst.ExcuteEnvironment == "DEFAULT")
            {
                ip = 8894;
            }
            else
            { ip = 8892; }
        }
        else
        { ip = 8889; }
        return ip;
    }

    public static bool IsDefault()
    {
        return AppConst.ExcuteEnvironment == "DEFAULT";
    }
}
