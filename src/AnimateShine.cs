/*
 * Turns the object around Z in repeated relative 90-degree steps, each over animateSec seconds,
 * while the component is enabled and the object active.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class AnimateShine : MonoBehaviour
{
    public float animateSec = 8f;

    void OnEnable()
    {
        StartCoroutine("CoAnimateShine");
    }

    void OnDisable()
    {
        StopCoroutine("CoAnimateShine");
    }

    IEnumerator CoAnimateShine()
    {
        while (gameObject.activeSelf)
        {
            TweenParms parms = new TweenParms();
            parms.Prop("localRotation", new PlugQuaternion(new Vector3(0, 0, 90), EaseType.Linear, true).Beyond360());
            // Each step waits for its tween to complete before the next begins, so only one
            // rotation tween runs at a time, and Beyond360 lets the angle keep growing past 360.
            yield return StartCoroutine(HOTween.To(transform, animateSec, parms).WaitForCompletion());
        }
    }
}
