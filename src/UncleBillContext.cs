/*
 * Holds shop and inventory items set on the component and looks them up with linear searches. On
 * Awake it registers itself as the UncleBill context, makes a new wallet the current one, loads it
 * and prepares the store. The wallet is saved on pause and on quit, but only once it has loaded.
 */
using PriveLio;
using UnityEngine;

public class UncleBillContext : MonoBehaviour
{
    public PlatformContext.StoreType storeType
    {
        get
        {
            return PriveLio.Context.BMPlatform.storeType;
        }
    }

    public InventoryItem[] inventoryItems;
    public ShopItem[] shopItems;
    /// <summary>
    /// Each lookup returns the first matching item, or null if none matches.
    /// </summary>
    public ShopItem GetShopItemByID(string id)
    {
        foreach (var item in shopItems)
        {
            if (item.id == id)
            {
                return item;
            }
        }

        return null;
    }
    public ShopItem GetShopItemByPriceID(string id)
    {
        foreach (var item in shopItems)
        {
            if (item.GetPriceID() == id)
            {
                return item;
            }
        }

        return null;
    }

    public InventoryItem GetInventoryItemByID(string id)
    {
        foreach (var item in inventoryItems)
        {
            if (item.id == id)
            {
                return item;
            }
        }

        return null; // InValid ID
    }

	void Awake()
	{
		PriveLio.Context.UncleBill = this;
		WalletInstance wallet = new WalletInstance (this);
		Wallet.current = wallet;
		wallet.Load ();
		// Runs only after the wallet has been loaded.
		PriveLio.Store.UncleBill.PrepareToOpen (null);
    }

    void OnApplicationPause(bool pause)
	{
		// Saves only when the app pauses, not when it resumes.
		if (pause)
			if (Wallet.current != null)
				if (Wallet.current.loaded)
					Wallet.Save ();																						
	}

	void OnApplicationQuit()
	{
		if(Wallet.current != null)
			if(Wallet.current.loaded)
				Wallet.Save ();																						
	}


}
