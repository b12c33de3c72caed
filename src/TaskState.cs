/// <summary>
/// Task progress states; Locked is -1, below not-accepted at zero.
/// </summary>
public enum TaskState
{
	Locked = -1,
	unaccep = 0,
	WaitComplete = 1,
	WaitReward = 2,
	AlreadyReward = 3
}
