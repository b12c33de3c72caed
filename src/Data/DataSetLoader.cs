using System;
using System.IO;
using UnityEngine;

// The alternative level data sets beside "MASTER". Toggle moves to the next one that is present
// (after the last comes "MASTER" again), reloads it and calls onLoaded.
public static class DataSetLoader
{
	public static string[] dataSetNames = { "whlimA", "whlimB" };

	public static void Toggle(Action onLoaded)
	{
		int index = Array.IndexOf(dataSetNames, DataContainer<Data.Root>.GetPostfix());
		string next;
		do
		{
			index++;
			next = index < dataSetNames.Length ? dataSetNames[index] : "MASTER";
		} while (next != "MASTER" && !Directory.Exists(Path.Combine(Application.dataPath, "Data/text", next)));

		DataContainer<Data.Root>.SetPostfix(next);
		DataContainer<Data.Root>.Reload();
		if (onLoaded != null)
			onLoaded();
	}
}
