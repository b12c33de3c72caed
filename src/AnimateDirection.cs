/*
 * Pulses the object's scale from its original value to nextScale and back, each half taking
 * duration seconds with ease-out, looping while enabled. Enabling restarts from the scale captured
 * in Awake, and disabling kills the sequence.
 */
using Holoville.HOTween;
using UnityEngine;

public class AnimateDirection : MonoBehaviour
{
	public Vector3 nextScale = new Vector3(1.1f, 1.1f, 1f);

	public float duration = 0.5f;

	private Sequence seq;

	private Vector3 orgScale;

	private void Awake()
	{
		orgScale = base.transform.localScale;
	}

	private void OnEnable()
	{
		if (seq != null)
		{
			seq.Kill();
		}
		base.transform.localScale = orgScale;
		ScaleUpAndDown();
	}

	private void OnDisable()
	{
		if (seq != null)
		{
			seq.Kill();
		}
	}

	private void ScaleUpAndDown()
	{
		// Loops of -1 repeat forever. The second tween starts at duration, just as the first ends,
		// so one cycle lasts 2 × duration, which is 1 s by default.
		seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
		seq.Insert(0f, HOTween.To(base.transform, duration, new TweenParms().Prop("localScale", nextScale).Ease(EaseType.EaseOutQuad)));
		seq.Insert(duration, HOTween.To(base.transform, duration, new TweenParms().Prop("localScale", orgScale).Ease(EaseType.EaseOutQuad)));
		seq.Play();
	}
}
