/*
 * Bobs the object from its Awake position to that position plus offset and back in a yoyo loop.
 * Enabling restarts from the original position and disabling kills the sequence.
 */
using UnityEngine;
using Holoville.HOTween;

public class AnimateUpDown : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 0.15f, 0);
    public float delay;
	public float duration = 1f;
	private Sequence seq;

	private Vector3 orgPosition;

    void Awake()
    {
        orgPosition = transform.localPosition;
    }

    void OnEnable()
    {
        StartAnimation();
    }

	void OnDisable()
	{
        StopAnimation();
	}
	
	public void StartAnimation()
	{
		if (null != seq)
			seq.Kill();

        transform.localPosition = orgPosition;
        UpDown();
	}
	
	public void StopAnimation()
	{
		if (null != seq)
			seq.Kill();
	}

    void UpDown()
    {
		// Yoyo plays the whole sequence backward on alternate loops, so the trailing delay
		// interval also opens the reverse pass. The object therefore rests at orgPosition for
		// about twice delay between cycles.
		seq = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));
		seq.Insert(0, HOTween.To(transform, duration, new TweenParms().Prop("localPosition", orgPosition + offset)));
		seq.Insert(duration, HOTween.To(transform, duration, new TweenParms().Prop("localPosition", orgPosition)));
        seq.AppendInterval(delay);
        seq.Play();
    }
}
