// Pump step while nothing is resolving: it waits for PuzzleCtrl.Park to hand over to matchPump.
public class IdlePump : GamePump
{
	public override PUMP_STATE State { get { return PUMP_STATE.IDLE; } }

	public override GamePump Next()
	{
		return this;
	}
}
