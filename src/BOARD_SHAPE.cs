/// <summary>
/// Board shapes; MAX_COUNT equals the eight shape values before it.
/// </summary>
public enum BOARD_SHAPE
{
	CUSTOM = 0,
	HEXAGON = 1,
	TRIANGLE = 2,
	STAR = 3,
	CIRCLE = 4,
	DIAMOND = 5,
	PARALLELOGRAM = 6,
	RECTANGLE = 7,
	MAX_COUNT = 8
}
