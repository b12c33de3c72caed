/*
 * A loading screen that loads the scene numbered in AppConst.NextScene in the background and holds
 * it back from activating until the shown progress reaches 100%. Start looks up the UI objects by
 * name and starts CoMoveProgress, which updates the bar, label and dots each frame. Update watches
 * initRes and loadresProgress, which the coroutine sets. When both are ready, Update lets the
 * scene activate, records it as current, sets NextScene to 5 and opens the panel for scenes 0 and
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

using ForceCloseDefine;

[RequireComponent(typeof(Renderer))]
public class LoadingHandler : BaseUI
{
    public tk2dCamera cam;
    public tk2dProgress progress;
    public TextMeshPro loadingText;
    AsyncOperation asyncOp;
    float loadresProgress;

    bool initRes;

    public Text loadingTip;
    public Text loadingProgress;
    public Slider sliderProgress;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.Loading;
    }
    
    void Start()
    {
        // CoMoveProgress only loads when the current scene is 2, so this must be set before
        // ChangeScene runs.
        AppConst.CurScene = 2;

        loadresProgress = 0;

        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<tk2dCamera>();
        progress = GameObject.Find("progress").GetComponent<tk2dProgress>();
        loadingText = GameObject.Find("Loading").GetComponent<TextMeshPro>(); 
        loadingTip = GameObject.Find("LoadingTip").GetComponent<Text>();
        loadingProgress = GameObject.Find("LoadingProgress").GetComponent<Text>();
        sliderProgress = GameObject.Find("sliderProgress").GetComponent<Slider>();

        loadingProgress.text = "0%";
        sliderProgress.value = 0;
        loadingTip.text = "Loading";

        ChangeScene();
    }

    public void ChangeScene()
    {
        StartCoroutine(CoMoveProgress());
    }

    IEnumerator CoMoveProgress()
    { 
        Handheld.StartActivityIndicator();

        float timer = 0;

        // A NextScene of 5 logs the player out and stops without loading. 5 is also the value
        // Update stores after each switch.
        if(AppConst.CurScene == 2 && AppConst.NextScene != 5)
        {
            asyncOp = SceneManager.LoadSceneAsync(AppConst.NextScene);
        }
        else
        {
            if(AppConst.NextScene == 5)
            {
                Singleton<PlayerModel>.Instance.LogOut();
            }

            print("场景跳转出错");
        
            yield break;
        }

        // With activation held back, Unity's progress stops at 0.9 and isDone stays false until
        // Update sets this back to true.
        asyncOp.allowSceneActivation = false;

        PreLoadResources();

        while (!asyncOp.isDone)
        {
            yield return null;

            timer += Time.deltaTime;

            // Each frame restarts the Lerp from 0, so the shown value is the target times timer,
            // with timer clamped to 1.
            loadresProgress = 0;

            // From 0.9 on, the target is 1, so the bar reaches 100% once timer reaches one second.
            // For example, timer 0.4 shows 40%.
            if (asyncOp.progress >= 0.9f)
            {
                loadresProgress = Mathf.Lerp(loadresProgress, 1f, timer);

                SetProgress(loadresProgress * 100);

                if (loadresProgress == 1f)
                {
                    initRes = true;
                }
            }
            else
            {
                // Below 0.9, a load progress of 0.6 with timer 0.5 shows 30%. The timer goes back
                // to 0 only when the shown value catches up, which happens at timer 1.
                loadresProgress = Mathf.Lerp(loadresProgress, asyncOp.progress, timer);

                SetProgress(loadresProgress * 100);

                if (loadresProgress >= asyncOp.progress)
                {
                    timer = 0f;
                }
            }
        }
    }

    void SetProgress(float progressValue)
    {
        progress.Percent = progressValue;
        // The cast truncates, so 99.7 is shown as 99%.
        loadingProgress.text = ((int)progressValue).ToString() + "%";
        sliderProgress.value = (progressValue/100);

        // Only the tens digit is passed. So 0 to 29% shows no dots, 30 to 49% one dot, 50 to 79%
        // two dots, and 80% and up three dots.
        LoadingText((int)progressValue / 10);
    }

    void LoadingText(int i)
    {
        string txt = "Loading";

        if (i < 3)
        {
            txt = "Loading";
        }
        else if (i < 5)
        {
            txt = "Loading.";
        }
        else if (i < 8)
        {
            txt = "Loading..";
        }
        else
        {
            txt = "Loading...";
        }
        
        loadingText.text = txt;
        loadingTip.text = txt;
    }

    public void Update()
    {
        // Both values come from the coroutine. initRes is already true from PreLoadResources, so
        // in practice the trigger is loadresProgress reaching exactly 1.
        if (initRes && loadresProgress == 1)
        {
            asyncOp.allowSceneActivation = true;
            AppConst.CurScene = AppConst.NextScene;
            AppConst.NextScene = 5;

            initRes = false;
            // Clears the trigger values that the coroutine sets.
            loadresProgress = 0;
            
            // Only scenes 0 and 1 open a panel here. Any other scene number gets no UI from this
            // switch.
            switch (AppConst.CurScene)
            {
                case 0:
                    GameSwitchMgr._instance.UpdateSwitch();
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.LoginPanel);
                    break;
                case 1:
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.HallPanel);

                    if(GameManager._Instance.scenecallback != null)
                    {
                        GameManager._Instance.scenecallback();
                        // The callback is cleared after it runs so it fires once per arrival at
                        // scene 1.
                        GameManager._Instance.scenecallback = null;
                    }

                    break;
            }
        }
    }

    void PreLoadResources()
    {
        // Only raises the ready flag and loads nothing, so readiness depends on scene progress
        // alone.
        initRes = true;
    }
}
