/*
 * Plays a one-second effect on a pooled object. Each start call first hides both effect objects,
 * then shows the match or rainbow effect, and then schedules Destroy to hand the object back to
 * BMPool.
 */
using Holoville.HOTween;
using UnityEngine;
using BM;
using BM.Configs;

public class MatchAnimationHandler : BMRecycler
{
	public UnityEngine.GameObject matchEffect;
	public UnityEngine.GameObject rainbowEffect;

	public UnityEngine.ParticleSystem particle1;
	public UnityEngine.ParticleSystem particle2;

	/// <summary>
	/// Each channel is written as a 0–255 byte and divided by 255f, which gives Unity's 0–1 color
	/// range.
	/// </summary>
	public UnityEngine.Color[] matchColors =
	{
		new UnityEngine.Color(0xe4,0x00,0x0c,0xff)/255f,
		new UnityEngine.Color(0x55,0xe5,0x37,0xff)/255f,
		new UnityEngine.Color(0x14,0x37,0xe3,0xff)/255f,
		new UnityEngine.Color(0xfe,0x96,0x22,0xff)/255f,
		new UnityEngine.Color(0xfa,0x00,0xac,0xff)/255f,
		new UnityEngine.Color(0x00,0xb9,0xcf,0xff)/255f
	};

	private void Reset()
	{
		matchEffect.SetActive(false);
		rainbowEffect.SetActive(false);
	}

	public void DoDataExchange()
	{
	}

	public void StartAnimation(int color)
	{
		Reset();
		var mainModule1 = particle2.main;
		matchEffect.SetActive(true);
		// Invoke looks Destroy up by its string name, so renaming that method stops the object
		// from being returned to the pool, and no compile error appears.
		Invoke("Destroy", 1f);
	}

	public void StartRainbowAnimation()
	{
		Reset();
		rainbowEffect.SetActive(true);
		Invoke("Destroy", 1f);
	}

	private void Destroy()
	{
		BMPool.Abandon(gameObject);
	}
}
