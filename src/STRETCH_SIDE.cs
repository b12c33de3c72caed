/// <summary>
/// Stretch direction: vertical, horizontal, or both sides.
/// </summary>
public enum STRETCH_SIDE
{
	VIRTICAL = 0,
	HORIZONTAL = 1,
	BOTH = 2
}
