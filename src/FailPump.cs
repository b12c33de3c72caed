/*
 * Marks the state FINAL and runs fail handling once, returns itself while FINAL, and gives the
 * idle pump once the state is OVER.
 */
using UnityEngine;

public class FailPump : GamePump {
	public override PUMP_STATE State { get { return PUMP_STATE.FAIL; } }

	public override GamePump Next ()
	{
		if (PC.State == GAMESTATE.FINAL)
			return this;

		if (PC.State == GAMESTATE.OVER)
			return PC.idlePump;

		PC.State = GAMESTATE.FINAL;
		PC.ExecuteFail();

		return this;
	}
}
