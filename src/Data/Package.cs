using JsonFx.Json;

namespace Data
{
	// An episode of levels: packages.txt lists them, Episode<index + 1>_package.txt holds the levels.
	public class Package
	{
		public class Record
		{
			public bool locked = true;
			public bool isClear;
		}

		public int index;
		[JsonIgnore] public Level[] levels = new Level[0];
		[JsonIgnore] public Record record = new Record();

		internal string contextKey;

		public void SaveContext()
		{
			if (contextKey != null)
				Root.SaveContext(contextKey, record);
		}
	}
}
