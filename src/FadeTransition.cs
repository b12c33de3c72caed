/*
 * Fade transition that drives the global screen fader and then waits the same duration, so the
 * coroutine ends as the fade does.
 */
using UnityEngine;
using System.Collections;

public class FadeTransition : Transition
{
	public override string Name
	{
		get
		{
			return "Fade";
		}
	}
	
	public override IEnumerator CoTransitionIn(float duration)
	{
		GUISceneFader.FadeIn(duration);
		yield return new WaitForSeconds(duration);
	}
	
	public override IEnumerator CoTransitionOut(float duration)
	{
		GUISceneFader.FadeOut(duration, 1f);
		yield return new WaitForSeconds(duration);
	}
}
