/// <summary>
/// Feature switch identifiers, numbered consecutively starting at one, not zero.
/// </summary>
public enum EnumSwitchType
{
	FirstGuide = 1,
	Reticle = 2,
	DailyAward = 3,
	Service = 4,
	Investment = 5,
	InviteFriend = 6,
	TaskAward = 7,
	Currency_cryst = 8,
	FirstRecharge = 9
}
