using System.IO;
using HappyBubble;
using JsonFx.Json;
using UnityEngine;

namespace Data
{
	// A whole data set: its packages and levels read from Assets/Data/text/<postfix>/, their records (one
	// JSON context per package, level and the user, in ContextPool's file system) and the play selection.
	public class Root : IDataSet
	{
		public class UserData
		{
			public class Record
			{
				public bool isFirstBombBooster = true;
				public bool isFirstRocketBooster = true;
				public bool isUnlockRainbowItem;
				public bool isUnlockLightningItem;
				public bool isFirstBuyIAP = true;
				public bool isOpendReview;
				public bool dontShowAdsFree;
				public bool notice = true;
				public int useStarCount;
				public int showAdsFreeCount;
			}

			public Record record = new Record();

			public void SaveContext()
			{
				Root.SaveContext("userdata", record);
			}
		}

		public Package[] packages = new Package[0];
		public Level currentLevel;
		public Package currentPackage;
		public UserData userdata = new UserData();

		public int StarCount()
		{
			int count = 0;
			foreach (Package package in packages)
				foreach (Level level in package.levels)
					count += level.record.starCount;
			return count;
		}

		public void Load(string postfix)
		{
			packages = Read<Package[]>(postfix, "packages");
			for (int i = 0; i < packages.Length; i++)
				packages[i].levels = Read<Level[]>(postfix, "Episode" + (i + 1) + "_package");
			InitLevelNumber();

			foreach (Package package in packages)
			{
				package.contextKey = postfix + ".package." + package.index;
				package.record = LoadContext(package.contextKey, package.record);
				foreach (Level level in package.levels)
				{
					level.contextKey = postfix + ".level." + level.levelNumber;
					level.record = LoadContext(level.contextKey, level.record);
				}
			}
			// The first level is always playable.
			packages[0].record.locked = false;
			packages[0].levels[0].record.locked = false;
			userdata.record = LoadContext("userdata", userdata.record);
		}

		// index is the package's place, num the level's place in its package, levelNumber its place overall.
		public void InitLevelNumber()
		{
			int levelNumber = 0;
			for (int i = 0; i < packages.Length; i++)
			{
				packages[i].index = i;
				for (int j = 0; j < packages[i].levels.Length; j++)
				{
					packages[i].levels[j].num = j;
					packages[i].levels[j].levelNumber = levelNumber++;
				}
			}
		}

		static T Read<T>(string postfix, string name)
		{
			return JsonReader.Deserialize<T>(File.ReadAllText(Path.Combine(Application.dataPath, "Data/text", postfix, name + ".txt")));
		}

		static T LoadContext<T>(string key, T record)
		{
			string text = ContextPool.fileSystem.LoadContext(key);
			return string.IsNullOrEmpty(text) ? record : JsonReader.Deserialize<T>(text);
		}

		// An unchanged record is not written again (the level map saves every record on each visit).
		internal static void SaveContext(string key, object record)
		{
			string text = JsonWriter.Serialize(record);
			if (ContextPool.fileSystem.LoadContext(key) == text)
				return;
			ContextPool.fileSystem.SaveContext(key, text);
			PlayerPrefs.Save();
		}
	}
}
