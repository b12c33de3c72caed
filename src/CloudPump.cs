/*
 * Game pump for the CLOUD state: the first Next call flags a wait and starts
 * PC.SetRemainCloudState and PC.CloudBubble, later calls return itself while the pop time from the
 * callback counts down, then the create pump is reset and returned.
 */
using UnityEngine;

public class CloudPump : GamePump
{
	private bool isWait;
	private float waitTime;

	//=============================================================================
	public override PUMP_STATE State
	{
		get {
			return PUMP_STATE.CLOUD;
		}
	}

	//=============================================================================
	public override GamePump Next()
	{
		if( isWait ) {
			if( waitTime >= 0f ) {
				waitTime -= Time.deltaTime;
				return this;
			}

			PC.createPump.ResetPump();
			return PC.createPump;
		}

		isWait = true;
		PC.SetRemainCloudState();
		// Only a positive pop time is stored; otherwise waitTime keeps what it held, e.g. 0 after
		// ResetPump, which still holds the pump for one frame.
		PC.CloudBubble( delegate( float _returnPopTime ) {
			if( _returnPopTime > 0f ) {
				waitTime = _returnPopTime;
			}
		} );

		return this;
	}

	//=============================================================================
	public override void ResetPump()
	{
		waitTime = 0f;
		isWait = false;
	}
}
