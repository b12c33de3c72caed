/// <summary>
/// After clearing, either move to next or close.
/// </summary>
public enum ClearType
{
	Next = 0,
	Close = 1
}
