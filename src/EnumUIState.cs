/// <summary>
/// UI loading states: none yet, loading, or loaded.
/// </summary>
public enum EnumUIState
{
	None = 0,
	Loading = 1,
	Loaded = 2
}
