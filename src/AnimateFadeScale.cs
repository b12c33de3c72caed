/*
 * Scales the object toward scale while fading its tk2dSprite alpha from 1 to color over duration,
 * repeating with loopType. Starting or stopping completes and kills any running sequence. Starting
 * also restores the scale captured in Awake and resets the sprite to opaque white.
 */
using Holoville.HOTween;
using UnityEngine;

public class AnimateFadeScale : MonoBehaviour
{
	public Vector3 scale = new Vector3(2f, 2f, 2f);

	public float duration = 0.3f;

	/// <summary>
	/// Target alpha of the fade rather than a full color; 0 fades to fully transparent.
	/// </summary>
	public float color;

	public LoopType loopType;

	private Sequence seq;

	private Vector3 orgScale;

	private void Awake()
	{
		orgScale = base.transform.localScale;
	}

	private void OnEnable()
	{
		StartAnimation();
	}

	private void OnDisable()
	{
		StopAnimation();
	}

	public void StartAnimation()
	{
		if (seq != null)
		{
			seq.Complete();
			seq.Kill();
		}
		base.transform.localScale = orgScale;
		FadeScale();
	}

	public void StopAnimation()
	{
		if (seq != null)
		{
			seq.Complete();
			seq.Kill();
		}
	}

	private void FadeScale()
	{
		GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		seq = new Sequence(new SequenceParms().Loops(-1, loopType));
		seq.Insert(0f, HOTween.To(base.transform, duration, new TweenParms().Prop("localScale", scale)));
		seq.Insert(0f, HOTween.To(GetComponent<tk2dSprite>(), duration, new TweenParms().Prop("color", new Color(1f, 1f, 1f, color))));
		seq.Play();
	}
}
