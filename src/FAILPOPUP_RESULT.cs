/// <summary>
/// Outcomes of the failure popup: add rocket, retry, or stop.
/// </summary>
public enum FAILPOPUP_RESULT
{
	ADDROCKET = 0,
	RETRY = 1,
	STOP = 2
}
