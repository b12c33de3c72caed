using UnityEngine;
using TMPro;
using Holoville.HOTween;

// Combo bonus label ("score\nGOOD!"): it pops in, stays a moment, rises, fades and goes back
// to BMPool.
public class BubbleComboScoreHandler : BMRecycler
{
	public TextMeshPro text;

	public void SetData(string message)
	{
		text.text = message;
		text.color = Color.white;

		transform.localScale = Vector3.one * 0.5f;
		Sequence seq = new Sequence(new SequenceParms().OnComplete(() => BMPool.Abandon(gameObject)));
		seq.Insert(0f, HOTween.To(transform, 0.15f, new TweenParms().Prop("localScale", Vector3.one * 1.2f).Ease(EaseType.EaseOutBack)));
		seq.Insert(0.15f, HOTween.To(transform, 0.15f, "localScale", Vector3.one));
		seq.Insert(0.8f, HOTween.To(transform, 0.4f, "position", transform.position + Vector3.up * 0.5f));
		seq.Insert(0.8f, HOTween.To(text, 0.4f, "color", new Color(1, 1, 1, 0)));
		seq.Play();
	}
}
