/// <summary>
/// PENDING is 0, so a new GAMESTATE field starts as PENDING until it is set.
/// </summary>
public enum GAMESTATE
{
	PENDING = 0,
	PLAY = 1,
	PAUSE = 2,
	FINAL = 3,
	OVER = 4,
	CLEAR = FINAL // BubbleHandler's name for FINAL (the level has ended)
}
