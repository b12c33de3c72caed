/*
 * Pulses the object's scale to upScale while turning the text red, then back to the stored scale
 * and white, looping until stopped. StartAnimation must be called explicitly, and disabling stops
 * the pulse.
 */
using Holoville.HOTween;
using TMPro;
using UnityEngine;

public class AnimateRemain : MonoBehaviour
{
	public Vector3 upScale = new Vector3(1.1f, 1.1f, 1f);

	public float duration = 0.45f;

	public TextMeshPro text;

	private Sequence seq;

	private Vector3 orgScale;

	private void Awake()
	{
		orgScale = base.transform.localScale;
	}

	private void OnDisable()
	{
		StopAnimation();
	}

	public void StartAnimation()
	{
		if (seq != null)
		{
			seq.Kill();
		}
		base.transform.localScale = orgScale;
		ScaleUpAndDown();
	}

	public void StopAnimation()
	{
		if (seq != null)
		{
			seq.Kill();
		}
		// Stores the current scale as the new original. If the pulse is stopped midway, the next
		// StartAnimation cycles around that enlarged scale.
		orgScale = base.transform.localScale;
	}

	private void ScaleUpAndDown()
	{
		// Scale and color tweens run together: the outward pair starts at 0 and the return pair at
		// duration, giving a 0.9 s cycle with the default 0.45.
		seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
		seq.Insert(0f, HOTween.To(base.transform, duration, new TweenParms().Prop("localScale", upScale).Ease(EaseType.EaseOutQuad)));
		seq.Insert(0f, HOTween.To(text, duration, new TweenParms().Prop("color", Color.red)));
		seq.Insert(duration, HOTween.To(base.transform, duration, new TweenParms().Prop("localScale", orgScale).Ease(EaseType.EaseOutQuad)));
		seq.Insert(duration, HOTween.To(text, duration, new TweenParms().Prop("color", Color.white)));
		seq.Play();
	}
}
