/// <summary>
/// Recycling states for pooled items: abandoned, prepared, or occupied.
/// </summary>
public enum RECYCLE_STATE
{
	ABANDONED = 0,
	PREPARED = 1,
	OCCUPIED = 2
}
