/*
 * Debug panel with three buttons: grant large amounts of coin and items, erase all PlayerPrefs,
 * and mark every package cleared and unlocked; the last button shows only while some package is
 * uncleared or locked.
 */
using UnityEngine;
using UnityEngine.UI;
using PriveLio;

public class GM : MonoBehaviour
{
	public GameObject coinbtn;
	public GameObject clearbtn;
	public GameObject clearancebtn;

    void Start()
    {
		coinbtn.GetComponent<Button>().onClick.AddListener(AddCoin);
		clearbtn.GetComponent<Button>().onClick.AddListener(ClearInfo);
		clearancebtn.GetComponent<Button>().onClick.AddListener(Clearance);

		// Checked only at Start, so the button stays visible after Clearance runs.
		CheckClearance();
    }

	void AddCoin()
	{
		Wallet.Gain("coin", 99999);
        Wallet.Gain("ranbow", 99);
        Wallet.Gain("bomb", 99);
        Wallet.Gain("lightning", 99);
        Wallet.Gain("rocktet", 99);
	}

	void ClearInfo()
	{
		// Removes every saved preference, not just progress.
		PlayerPrefs.DeleteAll ();
	}

	void CheckClearance()
	{
		bool isActivate = false;

		for (int i = 0; i < DataContainer<Data.Root>.Data.packages.Length; ++i)
		{
			if (!DataContainer<Data.Root>.Data.packages [i].record.isClear ||
				DataContainer<Data.Root>.Data.packages [i].record.locked)
			{
				isActivate = true;
				break;
			}
		}

		clearancebtn.SetActive (isActivate);
	}

	void Clearance()
	{
		for (int i = 0; i < DataContainer<Data.Root>.Data.packages.Length; ++i)
		{
			DataContainer<Data.Root>.Data.packages [i].record.isClear = true;
			DataContainer<Data.Root>.Data.packages [i].record.locked = false;
			// Each package and each level saves its own context after its record changes.
			DataContainer<Data.Root>.Data.packages [i].SaveContext ();

			for (int j = 0; j < DataContainer<Data.Root>.Data.packages [i].levels.Length; ++j)
			{
				DataContainer<Data.Root>.Data.packages [i].levels[j].record.locked = false;
				DataContainer<Data.Root>.Data.packages [i].levels[j].SaveContext ();
			}
		}
	}
}
