/*
 * Store entry that buys the shop item named by iap. It locks the scene while StoreService runs the
 * purchase, then checks that the wallet grew by the reward's cached count.
 */
using System;
using PriveLio;
using UnityEngine;

public class StoreItem:MonoBehaviour
{
    public GameObject icon;
    public string iap;
    private int count;
    string key = "";

    public void SetForm()
    {
        // Caches the first reward's count once; while it is still 0, BuyCoin's check expects no
        // change in the wallet.
        if (count == 0) {
            var data = Context.UncleBill.GetShopItemByID (iap).rewards [0];
            count = data.count;
        }

    }

    public void OnClickCoin(Action<bool> callback)
    {
        BuyCoin(callback);
    }

    void BuyCoin(Action<bool> callback)
    {
        var item = Context.UncleBill.GetShopItemByID(iap);
        var itemCount = Wallet.GetItemCount(item.rewards[0].itemId);
        var addItemCount = count;
        
       
        Scene.Lock("Loading");
        StoreService.ProcessBuyItem(item, (success) =>
        {
            if (success)
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
                SetForm();
                DWATTHelper.logEvent("Buy_Coin", iap, "");
                if (DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP)
                {
                    // The first successful purchase is logged with pack and level, where the level
                    // is one past the current level or else the last level; clearing and saving
                    // the flag keeps this log to a single time.
                    int lastLevel = DataContainer<Data.Root>.Data.currentLevel != null ? DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1 : Director.GetLastLevelNumber();
                    int packNum = Director.GetPackNumber(lastLevel);
                    DWATTHelper.logEvent("FirstBuyIAP", string.Format("{0}_{1}", packNum, lastLevel),iap);
                    DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP = false;
                    DataContainer<Data.Root>.Data.userdata.SaveContext();
                }
                PriveLio.Diagnostics.Debugger.Assert(Wallet.GetItemCount(item.rewards[0].itemId) == itemCount + addItemCount, iap + " purchase error");
            }
            if (callback != null)
                callback.Invoke(success);

            // Unlock runs after the callback on both success and failure.
            Scene.Unlock();
        });
    }
}
