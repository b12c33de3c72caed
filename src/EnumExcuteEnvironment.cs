/// <summary>
/// Execution environment choice: the default or a channel build.
/// </summary>
public enum EnumExcuteEnvironment
{
	DEFAULT = 0,
	CHANNEL = 1
}
