/*
 * Game pump for the CLEAR state: Next counts down any wait set by SetWaitTime, returning itself
 * each frame, then hands over to PC.idlePump, first switching the game to FINAL and running the
 * bonus time unless it is already OVER.
 */
using UnityEngine;

public class ClearPump : GamePump
{
	private bool isWait; 
	private float waitTime;

	//=============================================================================
	public override PUMP_STATE State
	{
		get {
			return PUMP_STATE.CLEAR;
		}
	}

	//=============================================================================
	public override GamePump Next()
	{
		// The test is >= 0, so a wait of 0 still holds the pump for one frame before the value
		// goes negative and the pump moves on.
		if( isWait && waitTime >= 0f ) {
			waitTime -= Time.deltaTime;
			return this;
		}
			
		if( PC.State == GAMESTATE.OVER ) {
			return PC.idlePump;
		}
			
		PC.State = GAMESTATE.FINAL;
		PC.ExecuteBonusTime(); 
		return PC.idlePump;
	}

	//=============================================================================
	public void SetWaitTime( bool _isWait, float _waitTime )
	{
		waitTime = _waitTime;
		isWait = _isWait;
	}
	//=============================================================================
	public override void ResetPump()
	{
		waitTime = 0f;
		isWait = false;
	}
}
