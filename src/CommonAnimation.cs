/*
 * Runs a looping HOTween fade on a tk2dSprite and later kills it, using the sprite's instance ID
 * as the sequence ID that links both calls.
 */
using UnityEngine;
using UnityEngine.UI;

using Holoville.HOTween;
using Holoville.HOTween.Core;

//公用动画
public static class CommonAnimation
{
	public static void StartFadeInOutAnimation(tk2dSprite obj, float gapTime = 1f)
	{
		obj.color = new Color(1f, 1f, 1f, 1f);
		// Loops(-1) repeats forever; with gapTime 1 each cycle takes 2 s, down to alpha 0.3 and
		// back to 1.
		Sequence mSequence = new Sequence(new SequenceParms().Loops(-1).Id(obj.GetInstanceID().ToString()));
		
		mSequence.Insert(0f, HOTween.To(obj, gapTime, "color", new Color(1f, 1f, 1f, 0.3f)));
		mSequence.Insert(gapTime, HOTween.To(obj, gapTime, "color", new Color(1f, 1f, 1f, 1f)));
		
		mSequence.Play();
	}
	
	//注：object必须由HOTween.Kill执行
	public static void StopFadeInOutAnimation(tk2dSprite obj)
	{
		HOTween.Kill(obj.GetInstanceID().ToString());
	}

}
