/*
 * Endless mode loads the level data, unlocks every package after the first, joins all their levels
 * into one list, then on Start picks a random level and opens the play scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessHandler : MonoBehaviour {
	Data.Root endlessRoot;
	Data.Level curLevel;

	void Awake()
	{
		Init ();
		Singleton<UIManager>.Instance.OpenUI (EnumUIType.TaskGridPanel);
		Singleton<UIManager>.Instance.OpenUI (EnumUIType.PlayMainPanel);
	}

	public void Init()
	{
		InitRoot ();
		SetLevels ();
	}

	private void InitRoot()
	{
		DataContainer<Data.Root>.SetPostfix ("MASTER");
		endlessRoot = DataContainer<Data.Root>.LoadBinary ();
		DataContainer<Data.Root>.Reload ();
	}

	private List<Data.Level> levels = new List<Data.Level>();

	/// <summary>
	/// Runs once, since a non-empty list means it is already built. Locked packages past index 0
	/// are unlocked, along with each of their levels, before their levels are added.
	/// </summary>
	private void SetLevels()
	{
		if (levels.Count > 0)
			return;

		for (int i = 0; i < endlessRoot.packages.Length; ++i)
		{
			if (i > 0 && endlessRoot.packages [i].record.locked)
			{
				endlessRoot.packages [i].record.locked = false;
				for (int j = 0; j < endlessRoot.packages [i].levels.Length; ++j)
				{
					endlessRoot.packages [i].levels [j].record.locked = false;
				}
			}

			levels.AddRange (endlessRoot.packages [i].levels);
		}
	}

	public void SelectLevel()
	{
		// Range(int,int) excludes its upper bound, so levelnum is 0 to 349; an index at or beyond
		// the list size only logs an error.
		var levelnum = UnityEngine.Random.Range (0,350);

		if (levels != null && levelnum < levels.Count && levels [levelnum] != null) {
			curLevel = levels [levelnum];

			// A huge move count means the chosen level practically never runs out of moves.
			curLevel.boardCondition.moveCount = 9999;

			DataContainer<Data.Root>.Data.currentLevel = curLevel;

			var playParameter = new Dictionary<string, object>();
			playParameter.Add("isEdit", false);
			playParameter.Add("addMoveCount", 0);
			                       
			Scene.ChangeTo("PlayScene", playParameter);

		}
		else {
			Debug.LogError("-------> 无尽模式 没有这个关卡 levelnum = " + levelnum);
		}
	}

	void Start () {
		SelectLevel ();
	}

	void Update () {
		
	}
}
