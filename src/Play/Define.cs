// Small constants of the play scene.
public static class Define
{
	// A bubble resting on the board.
	public const BubbleState BS_IDLE = BubbleState.Stay;
}

// Tutorial steps that PuzzleCtrl asks PlaySceneHandler.ShowTutorial for.
public enum TutorialNote
{
	DROP = 1
}

// Kinds of score reported to the endless-mode server (GamePlayModule.SendEndlessScore).
public static class ScoreType
{
	public const int POP = 1;
	public const int DROP = 2;
}
