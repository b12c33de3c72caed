/*
 * Runs the tutorial overlay. Seven step objects are found under Layer_UI/Step/1 to 7 and stored so
 * that stepList[k-1] belongs to step k. Their Click buttons move the shared AppConst.GuidStep
 * forward, or end the guide on the last one. NextStep records the step in AppConst and
 * GamePlayModule and fires its side effects: it pauses play at step 3, sends GUIDE_TO_USEITEM at
 * step 4, and opens or messages RewardTaskPanel from step 5 on. RewardTaskHandler and
 * RewardTaskModel reopen this panel with (false, delay), which only redisplays the current step
 * once the delay has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideActivityPanelHandler : BaseUI
{
    const int stepCount = 6;
    List<GameObject> stepList = new List<GameObject>();
    int curStep = 1;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.GuideActivityPanel;
    }

    protected override EnumAnimationType AnimType => EnumAnimationType.None;

    protected override void OnAwake()
    {
        base.OnAwake();
        InitUI();
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);

        // Parameters are read by position: [0] must be a bool and [1] a float, so callers pass
        // both. With no parameters, nothing is shown until a button is pressed.
        if (uiParams.Length > 0)
        {
            var needSet = (bool)uiParams[0];
            var time = (float)uiParams[1];
            StartCoroutine(InitGuid(needSet, time));
        }
    }

    /// <summary>
    /// After the delay, isSet replays the step through NextStep with all its side effects.
    /// Otherwise the step is only re-recorded, its object shown and the previous one hidden.
    /// Example: GuidStep 7 hides stepList[5] (step 6) and shows stepList[6].
    /// </summary>
    IEnumerator InitGuid(bool isSet, float time)
    {
        yield return new WaitForSeconds(time);
        if (isSet)
        {
            NextStep(AppConst.GuidStep);
        }
        else
        {
            ModuleManager.Instance.Get<GamePlayModule>().SetGuidStep(AppConst.GuidStep);
            if (AppConst.GuidStep >= 2)
            {
                stepList[AppConst.GuidStep - 2].SetActive(false);
            }

            stepList[AppConst.GuidStep - 1].SetActive(true);
        }
    }

    private void InitUI()
    {
        for (int i = 1; i <= 7; i++)
        {
            var item = Find("Layer_UI/Step/" + i).gameObject;

            // Every lambda built in this loop shares the loop variable, so this per-iteration copy
            // keeps each button going to its own i + 1 (step 2 goes to 3) rather than to the value
            // i has after the loop.
            var index = i;
            if (i == 6)
            {
                //服务端回应添加到账结束
                var btn = item.transform.Find("Click").GetComponent<Button>();
                // Step 6 re-applies step 6 rather than advancing. In NextStep that skips the
                // show/hide block and only reaches the RewardTaskPanel branch.
                btn.onClick.AddListener(() => NextStep(6));
            }
            else if (i == 7)
            {
                //结束
                var btn = item.transform.Find("Click").GetComponent<Button>();
                btn.onClick.AddListener(() =>
                {
                    // Clearing isGuid ends guide mode, which RewardTaskHandler.GetRewardTask and
                    // TaskGridHandle.OnClickRewardTask check.
                    AppConst.isGuid = false;
                    CloseUI();
                });
            }
            else
            {
                var btn = item.transform.Find("Click").GetComponent<Button>();
                btn.onClick.AddListener(() => NextStep(index + 1));
            }

            stepList.Add(item);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    private void NextStep(int step)
    {
        AppConst.GuidStep = step;
        ModuleManager.Instance.Get<GamePlayModule>().SetGuidStep(step);

        // Step 6 leaves the objects as they are. Step 4 hides step 3 without showing its own
        // object; RewardTaskHandler.GuideStep shows it by reopening this panel when GuidStep is 4.
        if (step != 6)
        {
            if (step >= 2)
            {
                stepList[step - 2].SetActive(false);
            }

            if (step != 4)
            {
                stepList[step - 1].SetActive(true);
            }
        }

        if (step == 3)
        {
            //开启暂停指引，打开暂停界面
            GameObject.Find("PlayScene").GetComponent<PlaySceneHandler>().OnClickPause();
        }
        else if (step == 4)
        {
            //允许使用道具
            Singleton<MessageCenter>.Instance.SendMessage("GUIDE_TO_USEITEM", this);
        }

        // From step 5 on, the reward panel is opened if it is closed. If it is already open, the
        // message lets RewardTaskHandler.GuideStep act on the current step.
        if (step >= 5)
        {
            //添加奖励领取引导
            if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.RewardTaskPanel) == false)
            {
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.RewardTaskPanel);
            }
            else
            {
                Singleton<MessageCenter>.Instance.SendMessage("GUIDE_TO_REWARDTASK", this);
            }
        }
    }

    private void GuideEnd()
    {
        CloseUI();
    }
}
