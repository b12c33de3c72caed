/// <summary>
/// Movement directions, including NONE and a RANDOM choice, numbered consecutively.
/// </summary>
public enum DIRECTION
{
	NONE = 0,
	UP = 1,
	DOWN = 2,
	LEFT = 3,
	RIGHT = 4,
	RANDOM = 5
}
