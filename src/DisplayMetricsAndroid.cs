/*
 * Static display metric values. The protected setters mean only this class or subclasses can
 * assign them; until then they read 0.
 */
using UnityEngine;

public class DisplayMetricsAndroid
{
	public static float Density
	{
		get;
		protected set;
	}

	public static int DensityDPI
	{
		get;
		protected set;
	}

	public static int HeightPixels
	{
		get;
		protected set;
	}

	public static int WidthPixels
	{
		get;
		protected set;
	}

	public static float ScaledDensity
	{
		get;
		protected set;
	}

	public static float XDPI
	{
		get;
		protected set;
	}

	public static float YDPI
	{
		get;
		protected set;
	}
}
