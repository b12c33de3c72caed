/*
 * Scene transition named StarSpotlight that drives GUISceneSpotlight: going in waits 0.2 s, hides
 * the spotlight and waits out its duration, and going out shows it and waits the same duration.
 */
using System.Collections;
using UnityEngine;

public class StarSpotlightTransition : Transition {
    public override string Name { get { return "StarSpotlight"; } }

    public override IEnumerator CoTransitionIn(float duration)
    {
        yield return new WaitForSeconds(0.2f);
        GUISceneSpotlight.Hide(duration,"StarSpotlight");
        yield return new WaitForSeconds(duration);
    }

    public override IEnumerator CoTransitionOut(float duration)
    {
        GUISceneSpotlight.Show(duration, "StarSpotlight");
        yield return new WaitForSeconds(duration);
    }
}
