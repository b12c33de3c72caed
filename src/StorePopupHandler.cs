/*
 * Runs the store popup: on entry it subscribes to wallet changes, loads the bundle set and stacks
 * bundle, remove-ads and store entries under contents in a short or full layout, rebuilding it on
 * every wallet change or show toggle. Remove-ads and restore requests go through StoreService with
 * the scene locked until the callback returns. Successful coin buys fly five coin objects to the
 * top icon while the coin label counts up. OnLeavePopup drops the wallet subscription made on
 * entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PriveLio;
using PriveLio.Diagnostics;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
public class StorePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    public enum SHOW_MODE
    {
        LESS,
        MORE
    }

    [SerializeField] tk2dCamera cam;
    [SerializeField] GameObject curtain;
    public GameObject topCoinIcon;
    public GameObject removeads;
    public StoreItem[] storeItems;
    public GameObject[] coins;
    public TextMeshPro coincount;
    public GameObject btnRestore;
    public GameObject contents;
    public tk2dUIScrollableArea scroll;
    public TextMeshPro btnShowText;
    List<GameObject> items = new List<GameObject>();
    BundleInfo.Bundle[] bundle;
    /// <summary>
    /// Layout offsets in contents' local space: the first entry's y, the gap after each bundle, the
    /// larger gap after the last bundle, and the gap after remove-ads and each store item.
    /// </summary>
    float initY = 4.45f;
    float bundleY = 4.13f;
    float middleY = 2.99f;
    float storeItemY = 1.88f;
    int itemCount;
    /// <summary>
    /// LESS mode reads bundle[0] to bundle[lessItemCount-1] directly, so the set needs at least
    /// this many bundles.
    /// </summary>
    int lessItemCount = 2;
    SHOW_MODE showmode;
    /// <summary>
    /// Entries are laid out only after OnEnterPopup has loaded the bundle set; the coin label is
    /// refreshed either way.
    /// </summary>
    public void DoDataExchange()
    {
        if (bundle != null)
        {
            SetForm();
        }
        SetText();
    }
    void SetItemList()
    {

    }

    /// <summary>
    /// Each opening starts in LESS mode with the animation coins and the restore button hidden.
    /// </summary>
    public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_in", false, 1.0f);
        Wallet.itemChangedCallback += OnChangedItem;
        showmode = SHOW_MODE.LESS;
        bundle = BundleInfo.BundleSet;
        SetForm();
        for(int i = 0; i < 5; i++)
        {
            coins[i].SetActive(false);
        }
        btnRestore.SetActive(false);
    }

    public void OnLeavePopup()
    {
        BMSoundHelper.Play("popup_out", false, 1.0f);
        Wallet.itemChangedCallback -= OnChangedItem;
    }
    /// <summary>
    /// Rebuilds from scratch and stacks entries downward from initY. In LESS mode with
    /// lessItemCount 2, bundles sit at y 4.45 and 0.32, and the middleY gap puts the first store
    /// item at -2.67 and the second at -4.55.
    /// </summary>
    void SetForm()
    {
        if (items != null)
        {
            // Only entries carrying a BundleItem return to the pool; others are just dropped from
            // the list and placed again below.
            for (int i = 0; i < items.Count; i++)
            {
                BundleItem b = items[i].GetComponent<BundleItem>();
                if (b != null)
                {
                    BMPool.Abandon(b.gameObject);
                }

            }
            items.Clear();
        }

        Vector3 next = new Vector3(0.0F, initY, -5f);
        contents.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

        if (showmode == SHOW_MODE.LESS)
        {
            removeads.SetActive(false);
            for (int i = 0; i < lessItemCount; i++)
            {
                BundleItem b = BMPool.GetItem<BundleItem>("BundleItem", contents.transform);
                b.SetForm(bundle[i]);
                b.name = string.Format("Bundle{0}", bundle[i].coinPrice);
                // A reused pooled BundleItem keeps its existing callback; only one without a
                // callback gets the coin animation handler.
                if (b.callback == null)
                {
                    b.callback = (tk2dUIItem uiitem) => {
                        StartCoroutine(CoAnimationCoin(uiitem));
                    };
                }
                
                items.Add(b.gameObject);
                b.transform.localPosition = next;
                if (i == lessItemCount - 1)
                {
                    next.y -= middleY;
                }
                else
                {
                    next.y-= bundleY;
                }
            }

            // Store items are fixed scene objects, so surplus ones are hidden rather than
            // released.
            for (int i = 0; i < storeItems.Length; i++)
            {
                if (i < lessItemCount)
                {
                    storeItems[i].gameObject.SetActive(true);
                    storeItems[i].SetForm();
                    storeItems[i].transform.localPosition = next;
                    items.Add(storeItems[i].gameObject);
                    next.y -= storeItemY;
                }
                else
                {
                    storeItems[i].gameObject.SetActive(false);
                }
            }
            scroll.enabled = false;
            btnShowText.text = "Show more";
        }
        else
        {
            for (int i = 0; i < bundle.Length; i++)
            {
                BundleItem b = BMPool.GetItem<BundleItem>("BundleItem", contents.transform);
                b.SetForm(bundle[i]);
                b.name = string.Format("Bundle{0}", bundle[i].coinPrice);
                if (b.callback == null)
                {
                    b.callback = (tk2dUIItem uiitem) => {
                        StartCoroutine(CoAnimationCoin(uiitem));
                    };
                }
                items.Add(b.gameObject);
                b.transform.localPosition = next;
                if(i== bundle.Length -1)
                {
                    next.y -= middleY;
                }
                else
                {
                    next.y -= bundleY;
                }
            }
            // Remove-ads appears only while the adfree count is zero, taking one storeItemY slot
            // after the bundles.
            if (Wallet.GetItemCount("adfree") == 0)
            {
                removeads.SetActive(true);
                removeads.transform.localPosition = next;
                next.y -= storeItemY;
            }
            else
            {
                removeads.SetActive(false);
            }
            for (int i = 0; i < storeItems.Length; i++)
            {
                storeItems[i].gameObject.SetActive(true);
                storeItems[i].gameObject.SetActive(true);
                storeItems[i].SetForm();
                storeItems[i].transform.localPosition = next;
                items.Add(storeItems[i].gameObject);
                next.y -= storeItemY;
            }

            scroll.enabled = true;
            // Length is measured from the placed entries, then shortened by 3 units, which limits
            // how far the list scrolls.
            scroll.CalculateContentAndVisibleLength();
            scroll.ContentLength -= 3.0f;
            btnShowText.text = "Show less";
        }
    }

    void OnClickShow()
    {
        BMSoundHelper.Play("common_button", false, 1.0f);
        if (showmode == SHOW_MODE.LESS)
        {
            showmode = SHOW_MODE.MORE;
        }
        else
        {
            showmode = SHOW_MODE.LESS;
        }
        SetForm();
    }

    void OnClickRestore()
    {
        BMSoundHelper.Play("common_button", false, 1.0f);
        Scene.Lock("Loading");
        StoreService.ProcessRestoreAllPurchases((bool a) => {
            Scene.Unlock();
        });
    }

    /// <summary>
    /// Does nothing once adfree is owned. On a successful buy it relays out, asserts that the first
    /// reward's count grew by its reward amount, and logs the first in-app purchase once, clearing
    /// and saving the flag.
    /// </summary>
    void OnClickRemoveads()
    {
        BMSoundHelper.Play("common_button", false, 1.0f);
        if(Wallet.GetItemCount("adfree") > 0)
        {
            return;
        }
        ShopItem item = Context.UncleBill.GetShopItemByID("adfree");
        itemCount = Wallet.GetItemCount(item.rewards[0].itemId);
        Scene.Lock("Loading");
        StoreService.ProcessBuyItem (item, (bool succese) =>  {
                Scene.Unlock();
                if (succese)
                {
                    SetForm ();
                    Debugger.Assert (Wallet.GetItemCount (item.rewards[0].itemId) == itemCount + item.rewards[0].count, name + " purchase error");
                    if(DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP)
                    {
                    
                        // The level is the loaded level's number plus one, or else Director's last
                        // level number.
                        int lv = (DataContainer<Data.Root>.Data.currentLevel != null) ? DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1 : Director.GetLastLevelNumber ();
                        int pack = Director.GetPackNumber(lv);
                        DWATTHelper.logEvent("FirstBuyIAP", string.Format ("{0}_{1}", pack, lv), "adfree");
                        DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP = false;
                        DataContainer<Data.Root>.Data.userdata.SaveContext();
                    }
                }
        });
    }

    /// <summary>
    /// Asks the StoreItem on the button's parent to buy, and animates only on success.
    /// </summary>
    void OnClickCoin(tk2dUIItem item)
    {
        BMSoundHelper.Play("common_button", false, 1.0f);
        item.transform.parent.GetComponent<StoreItem>().OnClickCoin((bool success) => {
            if (success)
            {
                StartCoroutine(CoAnimationCoin(item));
            }
        });
    }

    /// <summary>
    /// Delays the label count-up by 1 s so it runs while the coins fly in.
    /// </summary>
    IEnumerator CoCoinText()
    {
        yield return new WaitForSeconds(1.0f);
        Director.textMeshEx.IncreaseNumberWithAnimation(coincount, Wallet.GetItemCount("coin"));
    }

    /// <summary>
    /// Coins start 0.1 s apart on 1 s curved tweens from the clicked entry's icon, taken from a
    /// StoreItem on the button's parent or else from a BundleItem; the last one lands at 1.4 s and
    /// all are hidden at 1.5 s.
    /// </summary>
    IEnumerator CoAnimationCoin(tk2dUIItem item)
    {
        Debug.Log("************************");
        StoreItem storeitem = item.transform.parent.GetComponent<StoreItem>();
        BundleItem bundleitem = item.transform.parent.GetComponent<BundleItem>();
        GameObject _icon = storeitem ? storeitem.icon : bundleitem.icon;
        StartCoroutine(CoCoinText());
        Vector3[] path = new Vector3[3];
        for (int i = 0; i < 5; i++)
        {
            coins[i].SetActive(true);
            coins[i].transform.position = _icon.transform.position + Vector3.back * 20.0f;
            path[0] = coins[i].transform.position;
            path[2] = topCoinIcon.transform.position;
            // The control point is the start-end midpoint moved 2 units left; this Vector3 has z
            // 0, so z is copied from the start, which sits 20 units along -z from the icon.
            path[1] = new Vector3 ((path[0].x + path[2].x) / 2 - 2.0f, ( path[0].y + path[2].y) / 2);
            path[1].z = path[0].z;
            path[2].z = path[0].z;
            TweenParms parms = new TweenParms().Prop("position", new PlugVector3Path(path, PathType.Curved)).OnComplete(delegate()
            {

            });
            HOTween.To(coins[i].transform, 1.0f, parms);
            yield return new WaitForSeconds(0.1f);
            BMSoundHelper.Play("common_getcoin", false, 1.0f);
        }
        yield return new WaitForSeconds(1.0f);
        for(int i = 0; i<5; i++)
        {
            coins[i].SetActive(false);
        }
    }

    void OnClickClose()
    {
        BMSoundHelper.Play("common_button", false, 1.0f);
        Scene.ClosePopup("StorePopup");
    }

    /// <summary>
    /// Every wallet change relays out the whole list.
    /// </summary>
    void OnChangedItem(InventoryItem item, int count)
    {
        SetForm();
    }

    void SetText()
    {
        int _iconCount = Wallet.GetItemCount("coin");
        // Grouped whole number, e.g. 12345 shows as 12,345 with the culture's separator.
        coincount.text = string.Format("{0:#,##0}", _iconCount);
    }

    void OnEscape()
    {
        Scene.ClosePopup("StorePopup");
    }
}
