/// <summary>
/// Shooter states: stay, move, park, or none.
/// </summary>
public enum ShooterState
{
	Stay = 0,
	Move = 1,
	Park = 2,
	None = 3
}
