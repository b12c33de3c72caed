/*
 * Computes world-space screen sizes from the main camera for banner placement. The full world
 * height is cached on first use and reused on every later call, so it does not follow later camera
 * or resolution changes.
 */
using UnityEngine;

public static class BunnyBannerAnchor 
{
	private static bool isSet = false;
	private static Vector2 totalpoint = Vector2.zero;
	private static float bannerHeightToWorldPointY = 0f;
	public static float standardScreenY = 20f;

	public static float GetBannerPositionY()
	{
		if (!isSet)
        {
            totalpoint = GetScreenSize2();
			isSet = true;
		}
		
		// Returns minus half the world height, for example -5 for a view 10 units tall.
		return (-Mathf.Abs(totalpoint.y))/2;
	}

	public static Vector2 GetScreenSize()
    {
        Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
        Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane));
        Vector3 result = Vector3.zero;
		
		// Moves the bottom to the banner Y, so for a camera centered at y 0 with height 10 the
		// result is 5 - (-5) = 10.
		min.y = GetBannerPositionY();
		
		result.x = max.x-min.x;
		result.y = max.y-min.y;
        return result;
	}
	
	public static Vector2 GetScreenSize2()
    {
        Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
        Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane));
        Vector3 result = Vector3.zero;
		
		result.x = max.x-min.x;
		result.y = max.y-min.y;
        return result;
	}
}
