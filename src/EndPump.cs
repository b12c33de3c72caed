/*
 * End-phase pump: on the first call it starts BoardPosition (or finishes at once if already
 * started), returns itself until done, then picks the clear, fail or idle pump.
 */
using UnityEngine;

public class EndPump : GamePump {
	public override PUMP_STATE State { get { return PUMP_STATE.END; } }

	float waitTime = 0;
	bool isWait = false;
	bool finished = false;

	public override GamePump Next ()
	{
		if (isWait)
		{
			if (finished)
				return GetNextPhaseOfEnd ();
			else
				return this;
		}

		isWait = true;
		finished = false;

		// Completion arrives through the callback, which sets finished.
		if (!PC.IsStart)
		{
			PC.BoardPosition (PC.IsStart, (a) =>
				{
					finished = true;
				});	
		}
		else
		{
			finished = true;
		}
		return this;
	}

	public override void ResetPump ()
	{
		waitTime = 0;
		isWait = false;
	}
}
