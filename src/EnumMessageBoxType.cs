/// <summary>
/// Message box button layouts: OK alone, or OK with Cancel.
/// </summary>
public enum EnumMessageBoxType
{
	OK = 0,
	OK_CANCEL = 1
}
