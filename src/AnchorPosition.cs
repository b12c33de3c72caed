/*
 * Shifts an anchored object vertically on screens whose width-to-height ratio is at most 0.56338,
 * once on enable and again every LateUpdate. The offset is half the amount by which the screen
 * height exceeds standardScreenY. Upper anchors move down by it, lower anchors move up, and middle
 * and other anchors are left in place.
 */
using UnityEngine;

public class AnchorPosition : MonoBehaviour
{
	public tk2dCamera tk2dCam;

	public tk2dCameraAnchor anchor;

	public float standardScreenY = 20f;

	private void OnEnable()
	{
		float num = tk2dCam.ScreenExtents.width;
		float num2 = tk2dCam.ScreenExtents.height;
		if (num / num2 > 0.56338f)
		{
			return;
		}
		if (num2 < standardScreenY)
		{
			standardScreenY = 20f;
		}
		// Example: height 24 with standardScreenY 20 gives (24 - 20) * 0.5 = 2 units of shift.
		float num3 = (num2 - standardScreenY) * 0.5f;
		switch (anchor.AnchorPoint)
		{
		default:
			return;
		case tk2dBaseSprite.Anchor.MiddleLeft:
		case tk2dBaseSprite.Anchor.MiddleCenter:
		case tk2dBaseSprite.Anchor.MiddleRight:
			break;
		case tk2dBaseSprite.Anchor.UpperLeft:
		case tk2dBaseSprite.Anchor.UpperCenter:
		case tk2dBaseSprite.Anchor.UpperRight:
			// x and z are set to 0 as well, replacing any horizontal local offset.
			base.transform.localPosition = new Vector3(0f, 0f - num3, 0f);
			break;
		case tk2dBaseSprite.Anchor.LowerLeft:
		case tk2dBaseSprite.Anchor.LowerCenter:
		case tk2dBaseSprite.Anchor.LowerRight:
			base.transform.localPosition = new Vector3(0f, num3, 0f);
			break;
		}
	}

	/// <summary>
	/// Repeats the OnEnable computation every frame, so changes in the screen extents are picked
	/// up.
	/// </summary>
	private void LateUpdate()
	{
		float num = tk2dCam.ScreenExtents.width;
		float num2 = tk2dCam.ScreenExtents.height;
		if (num / num2 > 0.56338f)
		{
			return;
		}
		if (num2 < standardScreenY)
		{
			standardScreenY = 20f;
		}
		float num3 = (num2 - standardScreenY) * 0.5f;
		switch (anchor.AnchorPoint)
		{
		default:
			return;
		case tk2dBaseSprite.Anchor.MiddleLeft:
		case tk2dBaseSprite.Anchor.MiddleCenter:
		case tk2dBaseSprite.Anchor.MiddleRight:
			break;
		case tk2dBaseSprite.Anchor.UpperLeft:
		case tk2dBaseSprite.Anchor.UpperCenter:
		case tk2dBaseSprite.Anchor.UpperRight:
			base.transform.localPosition = new Vector3(0f, 0f - num3, 0f);
			break;
		case tk2dBaseSprite.Anchor.LowerLeft:
		case tk2dBaseSprite.Anchor.LowerCenter:
		case tk2dBaseSprite.Anchor.LowerRight:
			base.transform.localPosition = new Vector3(0f, num3, 0f);
			break;
		}
	}
}
