/// <summary>
/// Level clear goals: burst everything, collect rubber ducks, or spinner.
/// </summary>
public enum EditClearType
{
	AllBurst = 0,
	CollectRubberDuck = 1,
	Spinner = 2
}
