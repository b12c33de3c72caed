/*
 * Wraps purchase and restore flows around UncleBill and Wallet, reporting each outcome through a
 * callback passed to Platform.SafeCallback. Buying credits the wallet and saves only after a
 * successful cash-price purchase. Restoring first asks the user to confirm, then grants each
 * returned non-consumable whose first reward is not yet held.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Store;
using UnityEngine;

public static class StoreService
{
	public static void ProcessBuyItem (ShopItem item, Action<bool> buyCallback)
    {
        Debugger.Assert (item != null, "item is null");
        Debugger.Assert (item.IsSellable, "item is not sellable :" + item.id);

        Debugger.Log ("StoreService.ProcessBuyItem >>> " + item.id);

        // Only cash-price items reach the store; action-price and coin-price items fail an
        // assertion, and buyCallback is not invoked on those paths.
        if (item.IsCashPrice ())
        {
            UncleBill.AskForBuy (item.GetPriceID (), item.consumable, (bool success) =>
            {
                if (success)
                {
                    Wallet.Gain (item, "iap");
                    Wallet.Save ();
                }

                Debugger.Log ("StoreService.ProcessBuyItem <<< : " + (success ? "S" : "F") + " :" + item.id);
                Platform.SafeCallback (buyCallback, success);
            });

            return;
        }
        else if (item.IsActionPrice ())
        {
            Debugger.Assert (false, "Action Price item buy : " + item.id);
            return;
        }

        Debugger.Assert (false, "StoreService::ProcessBuyItem - Plz Don't use CoinPrice at ProcessBuyItem!!");
	}

	public static void ProcessRestoreAllPurchasesDetail (Action<string[]> callback)
    {
        Debugger.Assert (null != callback);
        Debugger.Log ("StoreService.ProcessRestoreAllPurchasesDetail >>>");

        Platform.SystemAlert ("restore", Locale.GetString ("restore_message"), "ok", "cancel", delegate(bool ok) {
            if (ok)
            {
                UncleBill.RestoreAllPurchases ((string[] items) =>
                {
                    if (items != null)
                    {
                        foreach (string priceID in items)
                        {
                            ShopItem shopItem = Context.UncleBill.GetShopItemByPriceID(priceID);
                            // Non-consumables are granted only when the first reward is absent or
                            // at zero, so a repeat restore does not double them; consumables and
                            // unknown price IDs are skipped.
                            if (null != shopItem && false == shopItem.consumable)
                            {
                                InventoryItem iv = Wallet.Get(shopItem.rewards[0].itemId);
                                if(iv == null || iv.count == 0)
                                {
                                    Debug.Log("UncleBill.UpdateInventory.. Restoring : " + shopItem.name);
                                    Wallet.Gain(shopItem, "restore");
                                }
                            }
                            else
                            {
                                Debug.Log("UncleBill.UpdateInventory Skipping Item : " + priceID);
                            }
                        }
                        // The restored flag is set whenever the store returns a list, even an
                        // empty one.
                        PlayerPrefs.SetInt("PriveLioPlatform.UncleBill.Restored", 1);
                    }
                    Debugger.Log("StoreService.ProcessRestoreAllPurchasesDetail <<< ");
                    Platform.SafeCallback(callback, items);
                });
            }
            else
            {
                // Cancelling reports null a frame later through TaskManager rather than from
                // inside the alert delegate.
                TaskManager.DoNextFrame ( () => {
                    Platform.SafeCallback(callback, null);
                }, 1);
            }
        });
	}

    /// <summary>
    /// Collapses the detail result to a flag: any non-null list, including an empty one, is true; a
    /// cancel or a null list is false.
    /// </summary>
    public static void ProcessRestoreAllPurchases (Action<bool> callback)
    {
        Debugger.Assert (null != callback);

        ProcessRestoreAllPurchasesDetail ((string[] items) => {
            Platform.SafeCallback (callback, null != items);
        });
    }
}
