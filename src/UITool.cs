/*
 * Provides shared UI helpers through a singleton. They gray and ungray a hierarchy through Gray
 * components, and route a jump type to the shop, the normal game scene or the endless scene. They
 * also toggle a child red dot, find a direct child by name, read rule text from the description
 * config and format timestamps given in seconds. GrayGraphics and DisableAllGrays work as a pair:
 * the first adds or reuses a Gray on every Graphic, and the second turns off every Gray it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITool : Singleton<UITool> 
{
   
    /// <summary>
    /// 图标变灰色
    /// </summary>
    public void GrayGraphics(GameObject go)
    {
        // The true argument includes inactive children, so hidden graphics are grayed too.
        var graphics=go.GetComponentsInChildren(typeof(Graphic), true);
        foreach (var item in graphics)
        {
            // GetOrAddComponent reuses an existing Gray, so repeated calls do not stack
            // components.
            UIUtility.GetOrAddComponent(item.transform, typeof(Gray)).GetComponent<Gray>().EnableGray();
        }   
    }
    /// <summary>
    /// 禁用下属所有图标变灰色
    /// </summary>
    public void DisableAllGrays(GameObject go)
    {
        var grays = go.transform.GetComponentsInChildren(typeof(Gray), true);
        foreach (var item in grays)
        {
            item.GetComponent<Gray>().DisableGray();
        }
    }
    /// <summary>
    /// 跳转界面
    /// </summary>
    public void OpenViewByJumpType(JumpType jumpType,EnumUIType uiType)
    {
        // Jump types without a case do nothing.
        switch (jumpType)
        {
            case JumpType.Shop:
                Singleton<UIManager>.Instance.CloseUI(uiType);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
                break;
            // Changes the scene without closing uiType.
            case JumpType.GeneralGame:
                GameManager._Instance.ChangeScene(EnumSceneType.Play);
                break;
            case JumpType.EndLessGame:
                // If the game is already in endless mode, the calling panel is only closed and the
                // scene is not reloaded.
                if (GameManager._Instance.IsEndlessModel==false)
                {
                    GameManager._Instance.ChangeScene(EnumSceneType.Endless);
                }
                else
                {
                    Singleton<UIManager>.Instance.CloseUI(uiType);
                }
                break;
                
        }
    }

    /// <summary>
    /// 刷新红点显示状态
    /// </summary>
    public void UpdateRedDotState(GameObject parent,bool isShow)
    {
        // Transform.Find with a plain name checks only direct children, and a missing red dot is
        // skipped without error.
        var redDot = parent.transform.Find("redDot");
        if(redDot != null)
        {
            redDot.gameObject.SetActive(isShow);
        }
    }
    
    /// <summary>
    /// 获得孩子节点
    /// </summary>
    public GameObject GetChildByName(Transform parent, string name)
    {
        // Returns the first direct child with exactly that name; grandchildren are not searched,
        // and no match returns null.
        for (var i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name)
            {
                return parent.GetChild(i).gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取指定类型的ruleType
    /// </summary>
    public string GetRuleInfoByType(RuleType type)
    {
        // Indexes the dictionary directly, so a RuleType without an entry throws
        // KeyNotFoundException.
        return ConfigManager.DescriptionConfig.dicInfo[(long)type].desc;
    }

    /// <summary>
    /// 是否为货币
    /// </summary>
    public bool IsCurrency(long id)
    {
        // Every id of 3 or less counts, including zero and negative ids.
        return id <= 3;
    }

    /// <summary>
    /// 时间戳转时间
    /// </summary>
    public string TimestampToTime(long time)
    {
        System.DateTime dt_1970 = new System.DateTime(1970, 1, 1);
        // time is seconds since the 1970 epoch, shown in local time on a 24-hour clock. Example:
        // 3600 is one hour past the epoch.
        //获取时间戳时间
        System.DateTime targetTime = System.TimeZone.CurrentTimeZone.ToLocalTime(dt_1970.AddSeconds(time));
        return targetTime.ToString("yyyy/MM/dd HH:mm:ss");
    }
     /// <summary>
    /// 时间戳转时间
    /// </summary>
    public string TimestampToTime2(long time)
    {
        System.DateTime dt_1970 = new System.DateTime(1970, 1, 1);
        //获取时间戳时间
        System.DateTime targetTime = System.TimeZone.CurrentTimeZone.ToLocalTime(dt_1970.AddSeconds(time));
        // Uses the same conversion as TimestampToTime, but the string stops at minutes.
        return targetTime.ToString("yyyy/MM/dd HH:mm");
    }
}
