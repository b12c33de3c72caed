/*
 * Scene transition named Custom that drives GUISceneSpotlight. Transitioning in waits 0.2 s and
 * then hides it; transitioning out shows it. Each then waits the full duration.
 */
using PriveLio.Diagnostics;
using UnityEngine;

public class CustomTransition : Transition
{
    public override string Name
    {
        get
        {
            return "Custom";
        }
    }

    public override System.Collections.IEnumerator CoTransitionIn(float duration)
    {
        yield return new WaitForSeconds(0.2f);

        GUISceneSpotlight.Hide(duration, "Custom");
        yield return new WaitForSeconds(duration);
    }

    public override System.Collections.IEnumerator CoTransitionOut(float duration)
    {
        GUISceneSpotlight.Show(duration, "Custom");
        yield return new WaitForSeconds(duration);
    }
}
