/*
 * Popup offering a purchase that removes ads. Entering it plays a sound, unchecks the don't-show
 * box and increments a saved view counter. The don't-show option is visible only from the fourth
 * view on. The checkbox toggles a saved dontShowAdsFree flag, and the buy button runs a store
 * purchase of the "adfree" item, closing the popup on success.
 */
using UnityEngine;

public class AdsFreePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField]
	private Camera cam;

	[SerializeField]
	private GameObject curtain;

	public GameObject checkIcon;

	public GameObject dontShowUI;

	private bool dontShow;

	private void Awake()
	{
	}

	public void DoDataExchange()
	{
	}

	public void OnEnterPopup(object param)
	{
		BMSoundHelper.Play("popup_in");
		dontShow = false;
		checkIcon.SetActive(value: false);
		DataContainer<Data.Root>.Data.userdata.record.showAdsFreeCount++;
		DataContainer<Data.Root>.Data.userdata.SaveContext();
		// The counter is incremented before this check, so the option first appears on the fourth
		// entry, when 4 > 3.
		dontShowUI.SetActive(DataContainer<Data.Root>.Data.userdata.record.showAdsFreeCount > 3);
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
	}

	private void OnClickDontShow()
	{
		BMSoundHelper.Play("common_button");
		dontShow = !dontShow;
		if (dontShow)
		{
			checkIcon.SetActive(value: true);
			DataContainer<Data.Root>.Data.userdata.record.dontShowAdsFree = true;
		}
		else
		{
			checkIcon.SetActive(value: false);
			DataContainer<Data.Root>.Data.userdata.record.dontShowAdsFree = false;
		}
		DataContainer<Data.Root>.Data.userdata.SaveContext();
	}

	private void OnClickBuy()
	{
		BMSoundHelper.Play("common_button");
		// The purchase is started only while the wallet holds no adfree item; otherwise the click
		// only plays the sound.
		if (PriveLio.Wallet.GetItemCount("adfree") <= 0)
		{
			PriveLio.ShopItem shopItemByID = PriveLio.Context.UncleBill.GetShopItemByID("adfree");
			// The first reward's balance is read before buying, so the assert after success can
			// check that exactly the reward count was added; for example 0 before plus a count of
			// 1 gives 1.
			int itemCount = PriveLio.Wallet.GetItemCount(shopItemByID.rewards[0].itemId);
			Scene.Lock("Loading");
			StoreService.ProcessBuyItem(shopItemByID, delegate(bool succese)
			{
				Scene.Unlock();
				if (succese)
				{
					PriveLio.Diagnostics.Debugger.Assert(PriveLio.Wallet.GetItemCount(shopItemByID.rewards[0].itemId) == itemCount + shopItemByID.rewards[0].count, base.name + " purchase error");
					if (DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP)
					{
						// On the first in-app purchase, logs the pack and a level number: the
						// level after the current one, or Director's last level when none is set.
						// The flag is then cleared, so this is logged once.
						int lifeconNumber = ((DataContainer<Data.Root>.Data.currentLevel != null) ? (DataContainer<Data.Root>.Data.currentLevel.levelNumber + 1) : Director.GetLastLevelNumber());
						int packNumber = Director.GetPackNumber(lifeconNumber);
						DWATTHelper.logEvent("FirstBuyIAP", $"{packNumber}_{lifeconNumber}", "adfree");
						DataContainer<Data.Root>.Data.userdata.record.isFirstBuyIAP = false;
						DataContainer<Data.Root>.Data.userdata.SaveContext();
					}
					Scene.ClosePopup("AdsFreePopup");
				}
			});
		}
	}

	private void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("AdsFreePopup");
	}

	private void OnEscape()
	{
		Scene.ClosePopup("AdsFreePopup");
	}
}
