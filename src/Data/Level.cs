using JsonFx.Json;

namespace Data
{
	// A level as stored in the text data set. num is the index inside its package and levelNumber the
	// global 0-based position; both are assigned by the loader. The record is kept apart from the level
	// text and saved with SaveContext.
	public class Level
	{
		public class BoardCondition
		{
			public int moveCount;
			public int[] color = new int[0];
			public int[] startColor = new int[0];
			public int[] starScore = new int[3];
		}

		public class Record
		{
			public bool locked = true;
			public bool isClear;
			public bool isFirstAttempt = true;
			public int starCount;
			public int bestScore;
			public int tryCount;
			public int goodTryCount;
			public int continueImpCount;
			public int continueClickCount;
		}

		public int num;
		[JsonIgnore] public int levelNumber;
		public int rubberDuckCount;
		public bool isSpinner;
		public BoardCondition boardCondition = new BoardCondition();
		public Bubble[] bubbles = new Bubble[0];
		public Bubble[] covers;
		public Bubble[] creators;
		[JsonIgnore] public Record record = new Record();

		// Context key of the record; null for a level that was not loaded from a data set (the editor's).
		internal string contextKey;

		public void SaveContext()
		{
			if (contextKey != null)
				Root.SaveContext(contextKey, record);
		}
	}
}
