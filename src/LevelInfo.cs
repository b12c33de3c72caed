/*
 * Finds a level's neighbour within one package, using level.num as the array index and returning
 * null past either end.
 */
using PriveLio.Diagnostics;

public class LevelInfo
{
	public static Data.Level NextLevel(Data.Package package, Data.Level level)
	{
		int levelIndex = level.num;
		if (levelIndex + 1 < package.levels.Length)
		{
			return package.levels[levelIndex + 1];
		}

		return null;
	}

	public static Data.Level PrevLevel(Data.Package package, Data.Level level)
	{
		int levelIndex = level.num;
		if(levelIndex - 1 >= 0)
		{
			return package.levels[levelIndex - 1];
		}

		return null;
	}
}
