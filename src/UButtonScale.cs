/*
 * Button that tweens its scale with HOTween: Initialize stores the resting scale, hover over
 * tweens to hoverScale and hover out back to it, each first killing any running tween so two never
 * fight over localScale. OnDisable kills the tween and snaps back, so a re-enabled button starts
 * at rest.
 */
using Holoville.HOTween;
using UnityEngine;

public class UButtonScale : UButton
{
	private Tweener tweener;

	public Vector3 hoverScale = Vector3.one * 1.1f;

	public float tweenDuration = 0.1f;

	private Vector3 orgScale;

	private void OnDisable()
	{
		if (IsTweening())
		{
			HOTween.Kill(tweener);
			tweener = null;
		}
		base.transform.localScale = orgScale;
	}

	protected override void Initialize()
	{
		orgScale = base.transform.localScale;
	}

	protected override void OnHoverOver()
	{
		if (IsTweening())
		{
			HOTween.Kill(tweener);
			tweener = null;
		}
		// No tween starts when the scale already equals the target.
		if (base.transform.localScale != hoverScale)
		{
			TweenParms tweenParms = new TweenParms().Prop("localScale", hoverScale);
			tweenParms.OnComplete(delegate
			{
				tweener = null;
			});
			tweener = HOTween.To(base.transform, tweenDuration, tweenParms);
		}
	}

	protected override void OnHoverOut()
	{
		if (IsTweening())
		{
			HOTween.Kill(tweener);
			tweener = null;
		}
		if (base.transform.localScale != orgScale)
		{
			TweenParms tweenParms = new TweenParms().Prop("localScale", orgScale);
			tweenParms.OnComplete(delegate
			{
				tweener = null;
			});
			tweener = HOTween.To(base.transform, tweenDuration, tweenParms);
		}
	}

	private bool IsTweening()
	{
		return tweener != null && !tweener.destroyed;
	}
}
