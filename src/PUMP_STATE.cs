/// <summary>
/// Pump states from PLAY through matching and creation to CLEAR or FAIL.
/// </summary>
public enum PUMP_STATE
{
	PLAY = 0,
	IDLE = 1,
	WAIT = 2,
	DROP = 3,
	MATCH = 4,
	CLOUD = 5,
	CREATE = 6,
	END = 7,
	CLEAR = 8,
	FAIL = 9
}
