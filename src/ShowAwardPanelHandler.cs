/*
 * Reward popup. SetUI takes a prop list and its EnumAwardType, clones a template row for each
 * configured item and records every item through UnityHelper.SaveItem. It then starts a
 * three-second coroutine that closes the panel. Holding the primary mouse button stops that timer
 * and closes at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowAwardPanelHandler : BaseUI
{
    public override EnumUIType GetUIType()
    {
        return EnumUIType.ShowAwardPanel;
    }
    /// <summary>
    /// Template row taken from grid/item; clones go under the same grid and are activated one by
    /// one.
    /// </summary>
    GameObject prefab;

    Coroutine co;
    Transform grid;
    protected override void OnAwake()
    {
        base.OnAwake();
        grid = Find("grid");
        prefab = Find("grid/item").gameObject;
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI();

        // Expects uiParams[0] to be the prop list and uiParams[1] the EnumAwardType; any type
        // other than c2s or s2c shows nothing but still starts the close timer.
        var type = (EnumAwardType)uiParams[1];

        switch (type)
        {
            case EnumAwardType.c2s:
                var list1 = uiParams[0] as List<C2SSprotoType.prop>;
                // More than nine items, say ten, moves the grid to y -240; nine or fewer leave its
                // position as set in the scene.
                if (list1.Count > 9)
                {
                    grid.localPosition = new Vector3(grid.localPosition.x, -240, grid.localPosition.z);
                }
                for (int i = 0; i < list1.Count; i++)
                {
                    Inititem(list1[i], i);
                    // Saved even when the item has no ItemConfg entry and so gets no row.
                    UnityHelper.SaveItem((int)list1[i].id, (int)list1[i].quantity);
                    // SendBagData runs once per entry with id 33, so two such entries send it
                    // twice.
                    if (list1[i].id == 33)
                    {
                        PlayerModel.Instance.SendBagData();
                    }
                }
                break;
            case EnumAwardType.s2c:
                var list2 = uiParams[0] as List<S2CSprotoType.prop>;
                if (list2.Count > 9)
                {
                    grid.localPosition = new Vector3(grid.localPosition.x, -240, grid.localPosition.z);
                }
                for (int i = 0; i < list2.Count; i++)
                {
                    Inititem(list2[i], i);
                    UnityHelper.SaveItem((int)list2[i].id, (int)list2[i].quantity);
                    if (list2[i].id == 33)
                    {
                        PlayerModel.Instance.SendBagData();
                    }
                }
                break;
                
        }
        
        co=StartCoroutine(CloseThis());
    }

    IEnumerator CloseThis(float f=3)
    {
        yield return new WaitForSeconds(f);
        Debug.Log("自动关闭恭喜获得面板");
        base.OnBtnRelease();
    }

    void Inititem(C2SSprotoType.prop item,int index)
    {
        // Items missing from ItemConfg are skipped; the icon sprite is loaded from UI/props/ plus
        // the config icon name.
        if (ConfigManager.ItemConfg.dicInfo.ContainsKey(item.id))
        {
            ItemConfig id2obj = ConfigManager.ItemConfg.dicInfo[item.id];
            var go = GameObject.Instantiate(prefab, grid);
            go.SetActive(true);
            go.transform.Find("icon").GetComponent<Image>().sprite = ResManager.Instance.LoadSprite(Resources.Load("UI/props/" + id2obj.icon) as Texture2D);
            go.transform.Find("icon").GetComponent<Image>().SetNativeSize();
            go.transform.Find("count").GetComponent<Text>().text = $"x{item.quantity}";
        }
    }
    
    void Inititem(S2CSprotoType.prop item,int index)
    {
        if (ConfigManager.ItemConfg.dicInfo.ContainsKey(item.id))
        {
            ItemConfig id2obj = ConfigManager.ItemConfg.dicInfo[item.id];
            var go = GameObject.Instantiate(prefab, grid);
            go.SetActive(true);
            go.transform.Find("icon").GetComponent<Image>().sprite = ResManager.Instance.LoadSprite(Resources.Load("UI/props/" + id2obj.icon) as Texture2D);
            go.transform.Find("icon").GetComponent<Image>().SetNativeSize();
            go.transform.Find("count").GetComponent<Text>().text = $"x{item.quantity}";
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        // GetMouseButton is true on every frame the button is held, not only on the press, so the
        // close runs on each such frame.
        if (Input.GetMouseButton(0))
        {
            if (co != null)
            {
                StopCoroutine(co);
                co = null;
            }
            OnBtnRelease();

        }
    }
}
