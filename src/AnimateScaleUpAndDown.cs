/*
 * Pulses the object's local scale between its scale at Awake and upScale in an endless HOTween
 * loop. StartAnimation kills any running sequence, resets the scale and builds a new one, and
 * StopAnimation only kills it.
 */
using UnityEngine;
using Holoville.HOTween;
using PriveLio.Diagnostics;

public class AnimateScaleUpAndDown : MonoBehaviour
{
    public Vector3 upScale = new Vector3(1.1f, 1.1f, 1f);
    public float duration = 0.45f;
    private Sequence seq;

    private Vector3 orgScale;

    void Awake()
    {
        orgScale = transform.localScale;
    }

    public void StartAnimation()
    {
        if (null != seq)
            seq.Kill();

        transform.localScale = orgScale;
        ScaleUpAndDown();
    }

    public void StopAnimation()
    {
        if (null != seq)
            seq.Kill();
    }

    void ScaleUpAndDown()
    {
        seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
        seq.Insert(0, HOTween.To(transform, duration, new TweenParms().Prop("localScale", upScale).Ease(EaseType.EaseOutQuad)));
        // The shrink tween starts at time duration, right after the grow tween ends, so one loop
        // lasts twice duration, 0.9 s by default.
        seq.Insert(duration, HOTween.To(transform, duration, new TweenParms().Prop("localScale", orgScale).Ease(EaseType.EaseOutQuad)));
        seq.Play();
    }
}
