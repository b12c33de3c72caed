/*
 * Base of the puzzle phase pumps: Next returns the pump to run next, with the controller reached
 * through Coordinate.PC.
 */
using UnityEngine;

public abstract class GamePump {
	public abstract PUMP_STATE State { get; }
	public abstract GamePump Next ();

	protected PuzzleCtrl PC { get { return Coordinate.PC; } }

	public virtual void ResetPump() {}
	public virtual void InitPump() { }

	/// <summary>
	/// Clear wins over fail; otherwise play returns to idle.
	/// </summary>
	protected GamePump GetNextPhaseOfEnd()
	{
		GAMESTATE curState = PC.State;

		if ( PC.IsClear (true) )
			return PC.clearPump;
		else if ( PC.IsFailLevel() )
			return PC.failPump;

		return PC.idlePump;
	}
}
