/*
 * Renders one shop bundle row and runs its purchase. SetForm copies a BundleInfo.Bundle into the
 * sprites and text fields and keeps its shop ID. A click then buys that item through StoreService
 * while the scene is locked, logs analytics, and on success notifies the owner through callback.
 */
using UnityEngine;
using PriveLio;


using System;

public class BundleItem : BMRecycler
{
    public tk2dSlicedSprite bg;
    public tk2dSlicedSprite countBoard;


    public tk2dSprite bundleImg;
    public TMPro.TextMeshPro coinCount;
    public TMPro.TextMeshPro iapPrice;
    public TMPro.TextMeshPro rainbowCount;
    public TMPro.TextMeshPro bombCount;
    public TMPro.TextMeshPro lightningCount;
    public TMPro.TextMeshPro rocketCount;

    public GameObject badge;
    public tk2dSprite badgeImg;
    public TMPro.TextMeshPro badgeMsg;
    public GameObject backLight;

    public tk2dUIItem uiitem;
    public GameObject icon;

    public string iap;
    
    public void SetForm(BundleInfo.Bundle bundle)
    {
        bg.spriteName = bundle.bgName;
        countBoard.spriteName = bundle.innerName;

        bundleImg.spriteName = bundle.spriteName;
        coinCount.text = string.Format("{0}", bundle.coinPrice);
        // Uses default float formatting, so 1.99f shows as "$ 1.99" under a culture with a period
        // as the decimal separator.
        iapPrice.text = string.Format("$ {0}", bundle.iapPrice);
        rainbowCount.text = string.Format("{0}", bundle.rainbow);
        bombCount.text = string.Format("{0}", bundle.bomb);
        lightningCount.text = string.Format("{0}", bundle.lightning);
        rocketCount.text = string.Format("{0}", bundle.rocket);

        iap = bundle.iap;
        // Both the badge and the back light are switched explicitly in each branch, so a recycled
        // row never keeps the state of a previous bundle.
        if (bundle.hasBadge == true)
        {
            badge.SetActive(true);
            badgeImg.spriteName = bundle.badgeName;
            badgeMsg.text = bundle.badgeText;
        }
        else
        {
            badge.SetActive(false);
        }

        if (bundle.backLight == true)
        {
            backLight.SetActive(true);
        }
        else
        {
            backLight.SetActive(false);
        }
    }

    public void OnClickCoin()
    {
        BMSoundHelper.Play("common_button");
        BuyCoin();
    }

    string key = "";

    private void BuyCoin()
    {
        var item = Context.UncleBill.GetShopItemByID(iap);
        // Locks the scene until the store callback runs. Unlock sits outside the success branch,
        // so the scene unlocks on failure too.
        Scene.Lock("Loading");
        StoreService.ProcessBuyItem(item, success =>
        {
            if (success)
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();

                DWATTHelper.logEvent("Buy_Coin", iap, "");

                if (DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP == true)
                {
                    // The stage is the level after the loaded one, or Director's last level number
                    // when no level is loaded. For example, levelNumber 11 gives stage 12, and the
                    // event label is "<pack>_12".
                    int stage = (DataContainer<Data.Root>.Data.currentLevel != null) ? DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1 : Director.GetLastLevelNumber();
                    int pack = Director.GetPackNumber(stage);

                    DWATTHelper.logEvent("FirstBuyIAP", pack.ToString() + "_" + stage.ToString(), iap);

                    // Clearing and saving the flag makes the FirstBuyIAP event log only once per
                    // user.
                    DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP = false;
                    DataContainer<Data.Root>.Data.userdata.SaveContext();
                }

                if (this.callback != null)
                {
                    this.callback(this.uiitem);
                }
            }

            Scene.Unlock();
        });
    }

    /// <summary>
    /// Set by the owning list and invoked with this row's UI item only after a successful purchase.
    /// </summary>
    public Action<tk2dUIItem> callback;
}
