/// <summary>
/// Red dot categories with fixed, non-consecutive explicit identifier values.
/// </summary>
public enum RedDotType
{
	DailyRedPacketTask = 70,
	Mail = 36,
	OfferRewardTask = 73,
	Popularize = 72,
	Turntable = 71,
	Investment = 74
}
