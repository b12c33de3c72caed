/*
 * Screen fader singleton: FadeIn and FadeOut tween fadeColor with HOTween, and OnGUI draws a black
 * full-screen label tinted by that color while its alpha is above zero.
 */
using UnityEngine;
using PriveLio;
using SeltaVex;
using Holoville.HOTween;

public class GUISceneFader : SingletonMonoBehaviour<GUISceneFader>
{
	public Color fadeColor = new Color(0, 0, 0, 0.3f);	
	
	GUIStyle backgroundStyle = null;

	void Start()
	{
		backgroundStyle = new GUIStyle();
		backgroundStyle.normal.background = BMTool.CreateDummyTexture(32, 32, Color.black);
	}
	
	/// <summary>
	/// Makes a fader when no instance exists, so the static fade calls have one to tween.
	/// </summary>
	public static void ValidateInstance()
	{
		if (Instance == null)
		{
			GameObjectExt.CreateTemporaryGameObjectWithComponent<GUISceneFader>();
		}
	}

	public static void FadeIn(float sec)
	{
		ValidateInstance();

		HOTween.To(SingletonMonoBehaviour<GUISceneFader>.Instance, sec, "fadeColor", new Color(0, 0, 0, 0f));
	}
	
	public static void FadeOut(float sec, float alpha)
	{
		ValidateInstance();
		HOTween.To(SingletonMonoBehaviour<GUISceneFader>.Instance, sec, "fadeColor", new Color(0, 0, 0, alpha));
	}
	
	void OnGUI()
	{
		if (fadeColor.a > 0)
		{
			GUI.color = fadeColor;
			GUI.depth = -1000;
			// The rect overshoots the screen edges, and depth -1000 draws it above other GUI.
			GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), (Texture)null, backgroundStyle);
		}
	}
}
