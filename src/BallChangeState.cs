/// <summary>
/// Two-value flag for whether a ball changes or stays unchanged.
/// </summary>
public enum BallChangeState
{
	None = 0,
	Change = 1
}
