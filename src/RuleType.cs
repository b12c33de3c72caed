/// <summary>
/// Rule page types, numbered consecutively starting at one.
/// </summary>
public enum RuleType
{
	CommonProblem = 1,
	EverydayRed = 2,
	RewardTask = 3,
	Turntable = 4,
	Endless = 5
}
