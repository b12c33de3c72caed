using UnityEngine;
using Holoville.HOTween;

// Glow that pulses behind the shooter while it waits, hinting that a tap changes the bubble.
public class ChangeShine : MonoBehaviour
{
	public tk2dSprite shine;
	public float duration = 0.6f;
	Sequence seq;

	public void StartAnimation()
	{
		StopAnimation();
		shine.gameObject.SetActive(true);
		shine.color = new Color(1, 1, 1, 0);
		seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
		seq.Insert(0, HOTween.To(shine, duration, "color", Color.white));
		seq.Play();
	}

	public void StopAnimation()
	{
		if (seq != null)
			seq.Kill();
		seq = null;
		shine.gameObject.SetActive(false);
	}
}
