/// <summary>
/// Arrow directions; None is 5, between Left and LeftUp, not last.
/// </summary>
public enum ArrowDirection
{
	Up = 0,
	Down = 1,
	RightUp = 2,
	RightDown = 3,
	Left = 4,
	None = 5,
	LeftUp = 6,
	LeftDown = 7
}
