/// <summary>
/// Special bubble items; Rocket is 5, leaving value 4 unused.
/// </summary>
public enum BubbleItems
{
	None = 0,
	Rainbow = 1,
	Bomb = 2,
	Lightning = 3,
	Rocket = 5
}
