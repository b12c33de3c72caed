/*
 * Shows a message overlay attached to a camera. Show parents the block to the camera, fades the
 * plane in to fadeTarget, starts the circle's Round effect and sizes every part to the camera's
 * visible area. Hide fades the plane out and deactivates the object once the fade finishes. Sizes
 * come from the tk2dCamera screen extents when that component exists, and otherwise from the
 * orthographic size and aspect.
 */
using Holoville.HOTween;
using UnityEngine;
using SeltaVex;
using PriveLio.Diagnostics;

public class MessageBlock : MonoBehaviour
{
	public GameObject circle;
	public float fadeTarget = 0.5f;

	public GameObject message;
	public GameObject plane;


	public string Text
	{
		get { return message.GetComponent<TextMesh>().text; }
		set { message.GetComponent<TextMesh>().text = value; }
	}

	public void Show(Camera cam)
	{
		transform.parent = cam.transform;
		plane.FadeIn(0.3f, fadeTarget, null);
		circle.Round(28, 60f, false);
		transform.localPosition = new Vector3(0f, 0f, 1f);

		UpdateScale(cam);

		var tk2dCam = cam.GetComponent<tk2dCamera>();
		if (tk2dCam != null)
		{
			// With a bottom-left origin the camera's local origin sits at a screen corner, so the
			// block moves to the centre of the extents; extents at x 0, y 0, width 960 and height
			// 640 give (480, 320, 1).
			if ((tk2dCam.InheritConfig == null ? tk2dCam.CameraSettings : tk2dCam.InheritConfig.CameraSettings).orthographicOrigin == tk2dCameraSettings.OrthographicOrigin.BottomLeft)
			{
				var ext = tk2dCam.ScreenExtents;
				transform.localPosition = new Vector3(ext.x + ext.width * 0.5f, ext.y + ext.height * 0.5f, 1f);
			}
		}
	}

	public void Hide()
	{
		plane.FadeOut(0.3f, false, () => gameObject.SetActive(false));
	}

	public void SetPlaneColor(Color color)
	{
		plane.GetComponent<Renderer>().material.color = color;
	}

	private void UpdateScale(Camera cam)
	{
		Debugger.Assert(cam != null);

		var camScale = GetCameraScale(cam);
		circle.transform.localScale = Vector3.one * camScale.x;
		message.transform.localScale = Vector3.one * (camScale.x * 0.022500057f);
		message.transform.localPosition = new Vector3(0f, -0.15f * camScale.x, 1f);
		plane.transform.localScale = camScale;
	}

	private Vector3 GetCameraScale(Camera cam)
	{
		var tk2dCam = cam.GetComponent<tk2dCamera>();

		if (tk2dCam != null)
		{
			return new Vector3(tk2dCam.ScreenExtents.width, tk2dCam.ScreenExtents.height, 1f);
		}
		else
		{
			// An orthographic camera shows twice orthographicSize vertically and that height times
			// aspect horizontally; size 5 with aspect 1.5 gives (15, 10, 1).
			var size = cam.orthographicSize * 2.0f;
			return new Vector3(size * cam.aspect, size, 1f);
		}
	}
}
