/*
 * Runs the scrolling level map. On entry it rebuilds every level record from the player model,
 * flattens all packages into one level list, scrolls to the current level and binds a 30-level
 * window of pooled buttons around it; scrolling moves that window and cross-fades the background.
 * It also queues daily popups, opens the ready popup on a click, and goes straight to the play
 * scene when the player model names a level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using PriveLio;
using PriveLio.Diagnostics;
using C2SSprotoType;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;


public class LevelSceneHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
    private Camera cam = null;
	[SerializeField]
    private GameObject curtain = null;

    /// <summary>
    /// Pooled buttons; Awake files them under negative keys so the first Recycle hands every one
    /// out.
    /// </summary>
    public List<GameObject> objLevels = new List<GameObject>();
    public List<GameObject> levelLines = new List<GameObject>();
    private const int countForCycle = 18;
    private List<Data.Level> levels = new List<Data.Level>();
    private const float padY = 20f;
    private Dictionary<int, LevelHandler> levelItems = new Dictionary<int, LevelHandler>();
    /// <summary>
    /// Slots of one 18-level cycle; level i sits at levelPositions[i % 18] raised by padY * (i /
    /// 18), e.g. level 20 is slot 2 at y 5.09 + 20 = 25.09.
    /// </summary>
    private Vector3[] levelPositions = new Vector3[] { new Vector3(-2.47f, 3.13f, -2f), new Vector3(0.1f, 4.36f, -2f),
        new Vector3(3.04f, 5.09f, -2f), new Vector3(3.64f, 7.36f, -2f), new Vector3(0.73f, 7.85f, -2f), new Vector3(-2.47f, 7.57f, -2f),
        new Vector3(-3.78f, 9.52f, -2f), new Vector3(-1.19f, 10.65f, -2f), new Vector3(1.95f, 10.93f, -2f), new Vector3(3.36f, 12.65f, -2f),
        new Vector3(0.4f, 13.51f, -2f), new Vector3(-2.68f, 14.24f, -2f), new Vector3(-3.88f, 16.32f, -2f), new Vector3(-0.93f, 16.67f, -2f),
        new Vector3(2.16f, 16f, -2f), new Vector3(3.94f, 17.6f, -2f), new Vector3(1.68f, 19.15f, -2f), new Vector3(-1.37f, 20.07f, -2f)};
    /// <summary>
    /// While true, OnScroll ignores scroll changes, so the scroll set in code does not trigger a
    /// second layout; CoUpdateLevel clears it.
    /// </summary>
    private bool isEnter = true;
    public tk2dUIScrollableArea scroll;
    public GameObject levelCurtain;
    public GameObject comingsoon;
    public GameObject curScrollPos;
    public tk2dSprite bg1;
    public tk2dSprite bg2;
    private float prevScrollValue = 0;
    /// <summary>
    /// -1 makes ChangeBG show the background without a fade.
    /// </summary>
    private int prevPackIndex = 0;

    public void Awake()
    {
        for (int i = 0, iMax = objLevels.Count; i < iMax; i++)
        {
            // Keys -1, -2, ... never match a level index, so these buttons count as free.
            levelItems.Add((i + 1) * -1, objLevels[i].GetComponent<LevelHandler>());
        }

        Singleton<UIManager>.Instance.OpenUI(EnumUIType.NormalMainPanel);
    }
    
    public void DoDataExchange()
    {
    }

    /// <summary>
    /// Resets every package and level to locked and uncleared, then unlocks levels up to MaxLevel +
    /// 1, marking those in the model's Levels map cleared with their stars; every record is saved.
    /// </summary>
    public void load()
    {
        var locals = Singleton<PlayerModel>.Instance.Levels;
        var floatLocal = Singleton<PlayerModel>.Instance.MaxLevel;
        for (int i = 0; i <DataContainer<Data.Root>.Data.packages.Length; i++)
        {
            DataContainer<Data.Root>.Data.packages[i].record.isClear = false;
            DataContainer<Data.Root>.Data.packages[i].record.locked = true;
            DataContainer<Data.Root>.Data.packages[i].SaveContext();
            
            for (int j=0;j < DataContainer<Data.Root>.Data.packages[i].levels.Length;j++)
            {
                DataContainer<Data.Root>.Data.packages[i].levels[j].record.locked = true;
                DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear = false;
                DataContainer<Data.Root>.Data.packages[i].levels[j].record.starCount = 0;
                int index = DataContainer<Data.Root>.Data.packages[i].levels[j].levelNumber;
                Debug.Log((floatLocal));
                // Levels past MaxLevel + 1 keep the reset state, e.g. with MaxLevel 7, level 8 is
                // playable and 9 on stay locked.
                if (index <= (floatLocal + 1))
                {
                    if (locals.ContainsKey(index))
                    {
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.locked = false;
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear = true;
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.starCount = (int)locals[index].normal_star;
                    }
                    else if (index == (floatLocal +1))
                    {
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.locked = false;
                    }
                    else
                    {
                        // A level at or below MaxLevel missing from the map is unlocked but left
                        // uncleared.
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.locked = false;
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear = false;
                        DataContainer<Data.Root>.Data.packages[i].levels[j].record.starCount = 0;
                    }
                    // Any unlocked level unlocks its package; the package is marked cleared on its
                    // last level unless that level is the next playable one.
                    DataContainer<Data.Root>.Data.packages[i].record.locked = false;
                    if (j == (DataContainer<Data.Root>.Data.packages[i].levels.Length - 1)&& index!=(floatLocal + 1))
                    {
                        DataContainer<Data.Root>.Data.packages[i].record.isClear = true;

                    }
                }
                    DataContainer<Data.Root>.Data.packages[i].SaveContext();
                DataContainer<Data.Root>.Data.packages[i].levels[j].SaveContext();
                Debug.Log((index));

            }
           
        }
    }

    private void ShowEditor()
    {
        // The object named "Edit" is hidden in PRO and shown elsewhere.
        if (AppConst.Environment == "PRO")
        {
            if (GameObject.Find("Edit") != null)
                GameObject.Find("Edit").gameObject.SetActive(false);
        }
        else
        {
            if (GameObject.Find("Edit") != null)
                GameObject.Find("Edit").gameObject.SetActive(true);
        }
    }
    
    public void OnEnterScene(object param)
    {
        ShowEditor();
        // load must run before SetLevels, which builds the list and scroll size that the level
        // lookup and scroll position below rely on.
        load();
        
        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.NormalMainPanel) == false)
        {
        	Singleton<UIManager>.Instance.OpenUI(EnumUIType.NormalMainPanel);
		}

        if (Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.LinePanel) == true)
        {
        	Singleton<UIManager>.Instance.CloseUI(EnumUIType.LinePanel);
        }

        Scene.ClearHistory();
        
        levelCurtain.SetActive(false);

        SetLevels();

        // The current package and level are only chosen when no package is set.
        if (DataContainer<Data.Root>.Data.currentPackage == null)
        {
            SetCurrentPackage();
            if (DataContainer<Data.Root>.Data.currentLevel == null)
            {
                SetCurrentLevel();
            }
        }

        prevPackIndex = -1;
        isEnter = true;
        int currentLevelIndex = DataContainer<Data.Root>.Data.currentLevel.levelNumber;
        ChangeBG(currentLevelIndex);
        // Target y of the current button, 10 lower; e.g. level 20: 5.09 + 20 - 10 = 15.09.
        float scrollY = levelPositions[currentLevelIndex % countForCycle].y + (padY * (currentLevelIndex / countForCycle) - 10f);
        // Turns that y into a 0..1 scroll value, offset by half of (visible length - padY) so the
        // button sits near mid-view.
        scroll.Value = (scrollY - (scroll.VisibleAreaLength - padY) * .5f) / (scroll.ContentLength - scroll.VisibleAreaLength);
        StartCoroutine(CoUpdateLevel(currentLevelIndex, true));

        // 마지막 레벨 체크
        bool isCheckLastTime = false;
        // Needs at least two packages with 20 levels in the second.
        isCheckLastTime = DataContainer<Data.Root>.Data.packages[1].levels[19].record.isClear;

        if (isCheckLastTime)
        {
            // 날짜가 바뀌지 않았다면
            if (DateTime.Now.Hour != 0 && !Director.ClearLastLevel())
            {
                // A daily challenge is set when that level is cleared, the hour is not 0,
                // ClearLastLevel is false, and CHALLENGE_DAY is empty or not today's yyyy/MM/dd.
                string date = PlayerPrefs.GetString("CHALLENGE_DAY", "");
                if (date == "" || date != DateTime.Today.ToString("yyyy/MM/dd"))
                {
                    Director.SetDailyChallenge();
                }
            }
        }

        //챌린지 팝업 체크
        //1. 데일리 팝업이 있는 지 
        //2. 데일리 팝업이 나오는 시간이 되었는지 체크
        //3. 팝업 순차로 체크
        bool daily = IsDailyPopupTime();
        //데일리 던젼 팝업(그렇지 않으면 데일리 챌린지 팝업 )
        if (Director.IsDailyChallengeTime() && Director.IsCountingDailyChallenge() == false)
        {
            if (daily == true)
            {
                ShowDailyPopup(()=>
                {
                    ShowDailyChallengePopup();
                });
            }
            else
            {
                ShowDailyChallengePopup();
            }
        }
        else if(daily == true)
        {
            ShowDailyPopup();
        }
        
        Scene.ShowOverlay("SettingOverlay");

        // A level stored in the player model skips the map: it becomes current, the play scene
        // opens, and the model fields are cleared so the next entry does not repeat this.
        if (Singleton<PlayerModel>.Instance.curLevel != null)
        {
            DataContainer<Data.Root>.Data.currentPackage = Singleton<PlayerModel>.Instance.curPackage;
            DataContainer<Data.Root>.Data.currentLevel = Singleton<PlayerModel>.Instance.curLevel;
            var selectLevelData = Singleton<PlayerModel>.Instance.curLevel;
            Dictionary<string, object> playParam = new Dictionary<string, object>();
            playParam.Clear();
            playParam.Add("isEdit", false);
            playParam.Add("isPlay", true);
            Scene.ChangeTo("PlayScene", playParam);
            Singleton<PlayerModel>.Instance.curPackage = null;
            Singleton<PlayerModel>.Instance.curLevel = null;
        }
    }

    /// <summary>
    /// 일일 챌린지 팝업
    /// </summary>
    public void ShowDailyChallengePopup()
    {
        // When the popup closes, the settings overlay refreshes its daily challenge icon, with no
        // error if nothing receives the message.
        var parms = new Dictionary<string, object> { { "onlyClose", false }, { "ok", Director.ClearLastLevel() } };
        Scene.QueuePopup("DailyChallengePopup", parms, a => Scene.SendMessage<SettingOverlayHandler>("SetDailyChallengeIcon", null, SendMessageOptions.DontRequireReceiver));
    }

    public void OnLeaveScene()
    {
        levelCurtain.SetActive(false);
        Scene.CloseOverlay("SettingOverlay");
    }

    bool IsDailyPopupTime()
    {
        // Due only after the first package's fifth level is cleared, while REWARD is not all seven
        // ones, and either no REWARD_TIME is stored or it falls on an earlier day.
        if (!DataContainer<Data.Root>.Data.packages[0].levels[4].record.isClear)
        {
            return false;
        }

        string reward = PlayerPrefs.GetString("REWARD", "0,0,0,0,0,0,0");
        if (reward == "1,1,1,1,1,1,1")
        {
            return false;
        }

        string reward_time = PlayerPrefs.GetString("REWARD_TIME", "NONE");

        if (reward_time.Equals("NONE"))
        {
            return true;
        }
        // Dropping the time counts whole calendar days, e.g. a REWARD_TIME at 23:59 yesterday
        // gives diff 1.
        reward_time = DateTime.Parse(reward_time).ToString("yyyy/MM/dd");

        int diff = (DateTime.Today - DateTime.Parse(reward_time)).Days;
        if (diff > 0)
        {
            return true;
        }

        return false;
    }

    void ShowDailyPopup(Action callback = null)
    {
    }
    
    private void SetCurrentPackage()
    {
        Data.Package finalPackage = null;
        for (int i = 0, iMax = DataContainer<Data.Root>.Data.packages.Length; i < iMax; i++)
        {
            // Keeps the last unlocked package in array order.
            if (!DataContainer<Data.Root>.Data.packages[i].record.locked)
            {
                finalPackage = DataContainer<Data.Root>.Data.packages[i];
            }
        }

        PriveLio.Diagnostics.Debugger.Assert(finalPackage != null);
        DataContainer<Data.Root>.Data.currentPackage = finalPackage;
    }

    private void SetCurrentLevel()
    {
        if(DataContainer<Data.Root>.Data.currentPackage == null)
        {
            SetCurrentPackage();
        }

        // Takes the last unlocked level's num as the index; with none unlocked it falls back to
        // index 0.
        int finalLevel = 0;
        for (int i = 0; i < DataContainer<Data.Root>.Data.currentPackage.levels.Length; ++i)
        {
            if(!DataContainer<Data.Root>.Data.currentPackage.levels[i].record.locked)
            {
                finalLevel = DataContainer<Data.Root>.Data.currentPackage.levels[i].num;
            }
        }

        DataContainer<Data.Root>.Data.currentLevel = DataContainer<Data.Root>.Data.currentPackage.levels[finalLevel];
        
        PriveLio.Diagnostics.Debugger.Assert(DataContainer<Data.Root>.Data.currentLevel != null);
    }

    private void SetLevels()
    {
        // Builds the list only once; Refresh clears it first.
        if (levels.Count > 0)
        {
            return;
        }

        int validLevel = 0;
        for (int i = 0; i < DataContainer<Data.Root>.Data.packages.Length; ++i)
        {
            // A still-locked package after a cleared one is unlocked with its first level.
            if (i > 0 && DataContainer<Data.Root>.Data.packages[i - 1].record.isClear && DataContainer<Data.Root>.Data.packages[i].record.locked)
            {
                DataContainer<Data.Root>.Data.packages[i].record.locked = false;
                DataContainer<Data.Root>.Data.packages[i].SaveContext();
                DataContainer<Data.Root>.Data.packages[i].levels[0].record.locked = false;
                DataContainer<Data.Root>.Data.packages[i].levels[0].SaveContext();
            }
            levels.AddRange(DataContainer<Data.Root>.Data.packages[i].levels);
            validLevel += DataContainer<Data.Root>.Data.packages[i].levels.Length;
        }
        scroll.VisibleAreaLength = BunnyBannerAnchor.GetScreenSize().y;
        // Content ends 9 above the last level, e.g. 40 levels: index 39 is slot 3 of cycle 2, so
        // 7.36 + 40 + 9 = 56.36.
        scroll.ContentLength = levelPositions[(levels.Count - 1) % countForCycle].y + (padY * ((levels.Count - 1) / countForCycle)) + 9;
        comingsoon.transform.localPosition = new Vector3(0f, scroll.ContentLength -4f, -5f);
    }

    private List<LevelHandler> Recycle(int s, int e)
    {
        List<LevelHandler> recycleObjs = new List<LevelHandler>();
        List<int> keys = new List<int>(levelItems.Keys);
        for (int i = 0, iMax = keys.Count; i < iMax; i++)
        {
            // Frees every button whose key lies outside [s, e), including the negative startup
            // keys.
            if (keys[i] < s || e <= keys[i])
            {
                recycleObjs.Add(levelItems[keys[i]]);
                levelItems.Remove(keys[i]);
            }
        }
        return recycleObjs;
    }

    private IEnumerator CoUpdateLevel(int viewLevel, bool isRefresh)
    {
        // Aims for 30 levels around viewLevel, e.g. viewLevel 5 of 100: start 0, end 20, widened
        // to 30.
        int startCount = Mathf.Max(viewLevel - 15, 0);
        int endCount = Mathf.Min(viewLevel + 15, levels.Count);
        endCount = endCount - startCount < 30 ? endCount + (30 - (endCount - startCount)) : endCount;
	    // Overflow past the end shifts the start back, e.g. viewLevel 90 of 100: 75..100 widens to
	    // 105, then becomes 70..100.
	    int extra = endCount - levels.Count;
        if(extra > 0)
        {
            startCount = startCount - extra > 0 ? startCount - extra : 0;
            endCount = levels.Count;
        }

	    int index = 0;
        int totalLevelCount = levels.Count;
        List<LevelHandler> recycleObjs = Recycle(startCount, endCount);
        for (int i = startCount; i < endCount; i++)
        {
            if (!levelItems.ContainsKey(i))
            {
                // Each newly visible level takes the first freed button, so the pool needs enough
                // buttons for the window.
                recycleObjs[0].transform.localPosition = levelPositions[i % countForCycle] + new Vector3(0, padY * (i / countForCycle), 0);
                recycleObjs[0].transform.localScale = new Vector3(1f, 1f, 1f);
                // Package index is (i + 10) / 20, e.g. level 25 maps to package 1.
                recycleObjs[0].SetData(DataContainer<Data.Root>.Data.packages[(i + 10) / 20], levels[i], totalLevelCount);
                levelItems.Add(i, recycleObjs[0]);
                recycleObjs.RemoveAt(0);
            }
            else if (isRefresh)
            {
                // Buttons already bound are only rebound when isRefresh is set.
                levelItems[i].SetData(DataContainer<Data.Root>.Data.packages[(i + 10) / 20], levels[i], totalLevelCount);
            }
            index++;
        }

        // Three path lines are stacked padY apart from the cycle holding startCount, e.g. start 40
        // gives y 42.5, 62.5, 82.5.
        int packIndex = startCount / countForCycle;
        Vector3 linePos = levelPositions[0];
        linePos.x = 0;
        linePos.y = 2.5f + padY * packIndex;
        linePos.z += 0.2f;
        for (int i = 0; i < 3; i++)
        {
            levelLines[i].transform.localPosition = linePos;
            linePos.y += padY;
        }

        isEnter = false;
        yield return new WaitForEndOfFrame();
    }


    private void OnScroll()
    {
        if (isEnter)
        {
            return;
        }
        float diff = Mathf.Abs(prevScrollValue - scroll.Value);
        if (prevScrollValue != scroll.Value)
        {
            // The overlay hides only on moves above 0.0001, but every change updates the window.
            if (diff > 0.0001f)
            {
                Scene.SendMessage<SettingOverlayHandler>("HideOverlay");
            }

            // Estimates the mid-view level from the container's y over (content length - 6), times
            // the level count, capped at the count.
            int currentLevelIndex = Mathf.Min((int)((scroll.contentContainer.transform.localPosition.y + (scroll.VisibleAreaLength * .5f)) / (scroll.ContentLength - 6f) * levels.Count), levels.Count);
            ChangeBG(currentLevelIndex);
            StartCoroutine(CoUpdateLevel(currentLevelIndex, false));

            prevScrollValue = scroll.Value;
        }
    }

    private void ChangeBG(int viewLevel)
    {
        // Backgrounds change every 40 levels offset by 10, e.g. level 29 is pack 0 and level 30
        // pack 1.
        int packIndex = (viewLevel + 10) / 40;
        if (prevPackIndex != packIndex)
        {
            HOTween.Kill(bg2);
            if (prevPackIndex == -1)
            {
                bg1.color = new Color(1f, 1f, 1f, 0f);
                bg2.spriteName = Director.spriteNames[packIndex % Director.spriteNames.Length];
                bg2.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                // The old sprite stays on bg1 while bg2 fades in the new one over one second.
                bg1.spriteName = Director.spriteNames[prevPackIndex % Director.spriteNames.Length];
                bg1.color = new Color(1f, 1f, 1f, 1f);

                bg2.spriteName = Director.spriteNames[packIndex % Director.spriteNames.Length];
                bg2.color = new Color(1f, 1f, 1f, 0f);
                HOTween.To(bg2, 1f, "color", new Color(1f, 1f, 1f, 1f));
            }
            prevPackIndex = packIndex;
        }
    }

    public void OnClickLevel(Data.Package clickpackage, Data.Level clicklevel)
    {
        if (clickpackage.record.locked == true)
        {
            clickpackage.record.locked = false;
            clickpackage.SaveContext();
        }

        if (clicklevel.record.locked == true)
        {
            clicklevel.record.locked = false;
            clicklevel.SaveContext();
        }

        DataContainer<Data.Root>.Data.currentPackage = clickpackage;
        DataContainer<Data.Root>.Data.currentLevel = clicklevel;
        ReadyPopup(clicklevel);
    }

    public void Refresh()
    {
        // Unlike OnEnterScene, this always reselects the current package and level after
        // rebuilding the list.
        Director.InitLevelNumber();
        levels.Clear();
        SetLevels();
        SetCurrentPackage();
        SetCurrentLevel();
        isEnter = true;
        int currentLevelIndex = DataContainer<Data.Root>.Data.currentLevel.levelNumber;
        float scrollY = levelPositions[currentLevelIndex % countForCycle].y + (padY * (currentLevelIndex / countForCycle) - 10f);
        scroll.Value = (scrollY - (scroll.VisibleAreaLength - padY) * .5f) / (scroll.ContentLength - scroll.VisibleAreaLength);
        StartCoroutine(CoUpdateLevel(DataContainer<Data.Root>.Data.currentLevel.levelNumber, true));
    }

    private void ReadyPopup(Data.Level currentLevel)
    {
        // On close it rescrolls and rebinds; the result must be a dictionary with a bool isPlay,
        // and when true it is reused with isEdit false to open the play scene.
        Scene.QueuePopup("ReadyPopup", currentLevel, (object _parm) =>
        {
            int currentLevelIndex = currentLevel.levelNumber;
            float scrollY = levelPositions[currentLevelIndex % countForCycle].y + (padY * (currentLevelIndex / countForCycle) - 10f);
            scroll.Value = (scrollY - (scroll.VisibleAreaLength - padY) * .5f) / (scroll.ContentLength - scroll.VisibleAreaLength);
            StartCoroutine(CoUpdateLevel(currentLevel.levelNumber, true));
            var parms = (Dictionary<string, object>) _parm;
            if ((bool) parms["isPlay"])
            {
                parms.Clear();
                parms.Add("isEdit", false);
                Scene.ChangeTo("PlayScene", parms);
            }
        });
    }

    private void OnClickEdit()
    {
        Scene.ChangeTo("EditScene");
    }

    private void OnEscape()
    {
        // The exit popup is offered only while the level curtain is hidden.
        if (!levelCurtain.activeSelf)
        {
            Scene.QueuePopup("ExitPopup", null, (object result) =>
            {
                if ((ExitPopupHandler.EXIT_RESULT)result == ExitPopupHandler.EXIT_RESULT.QUIT)
                {
                    NativeInterface.ApplicationQuit();
                }
            });
        }
    }
}
