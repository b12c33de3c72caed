/// <summary>
/// Supported locales; MAX_LOCALE equals the five locales before it.
/// </summary>
public enum LocaleType
{
	EN = 0,
	SE = 1,
	DK = 2,
	NO = 3,
	DE = 4,
	MAX_LOCALE = 5
}
