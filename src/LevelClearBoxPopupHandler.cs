/*
 * Popup that shows the level number at which the next reward box is earned. On entry it counts
 * cleared levels across the packages and rounds up to the next reward step. Close and escape both
 * close the popup by name.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;
using UnityEngine.UI;


public class LevelClearBoxPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField]
    private Camera cam = null;
	[SerializeField]
    private GameObject curtain = null;
	public Text levelText;
	
	public void DoDataExchange()
    {
    }

	public void OnEnterPopup(object param)
    {
        BMSoundHelper.Play("popup_in");
		SetLevelClearBox();
    }

    public void OnLeavePopup()
    {
		BMSoundHelper.Play("popup_out");
    }

	private void SetLevelClearBox()
	{
		int clearLastLevelNumber = GetClearLevelCount();
		// Rounds down to a multiple of the step, then adds one step: with a step of 20, 45 cleared
		// gives 40 + 20 = 60, and exactly 40 also gives 60.
		clearLastLevelNumber = ((clearLastLevelNumber / Common.REPEAT_REWARD_LEVEL) * Common.REPEAT_REWARD_LEVEL) + Common.REPEAT_REWARD_LEVEL;
		levelText.text = string.Format("第 {0}关", clearLastLevelNumber);
	}

	private void OnClickClose()
    {
		BMSoundHelper.Play("common_button");
		Scene.ClosePopup("LevelClearBoxPopup");
	}

    private void OnEscape()
    {
		Scene.ClosePopup("LevelClearBoxPopup");
	}

	private int GetClearLevelCount()
	{
		// Walks packages in order and stops at the first locked one; a cleared package counts all
		// its levels, otherwise each cleared level counts singly.
		int count = 0;
		for(int i = 0, iMax = DataContainer<Data.Root>.Data.packages.Length; i < iMax; ++i)
		{
			if(DataContainer<Data.Root>.Data.packages[i].record.locked)
			{
				break;
			}
			if(DataContainer<Data.Root>.Data.packages[i].record.isClear)
			{
				count += DataContainer<Data.Root>.Data.packages[i].levels.Length;
			}
			else
			{
				for(int j = 0; j < DataContainer<Data.Root>.Data.packages[i].levels.Length; ++j)
				{
					if(DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear)
					{
						count++;
					}
				}
			}
		}
		return count;
	}
}
