using UnityEngine;
using TMPro;
using Holoville.HOTween;

// Label of the moves a popped plus or minus bubble gives or takes (as PuzzleCtrl.CoMatch counts
// them: 1 for Plus/Minus, 2 for PlusTurn/MinusTurn, alias PlusBomb/MinusBomb):
// it pops in, rises, fades and goes back to BMPool.
public class PlusMinusHandler : BMRecycler
{
	public TextMeshPro text;

	public void SetData(BubbleType type)
	{
		int count = type == BubbleType.Plus ? 1 : type == BubbleType.Minus ? -1 : type == BubbleType.PlusTurn ? 2 : -2;
		text.text = string.Format(count < 0 ? "- {0}" : "+ {0}", Mathf.Abs(count));
		Color color = count < 0 ? new Color(1f, 41 / 255f, 32 / 255f, 1f) : new Color(0f, 1f, 69 / 255f, 1f);
		text.color = color;
		color.a = 0;

		transform.localScale = Vector3.one * 0.5f;
		Sequence seq = new Sequence(new SequenceParms().OnComplete(() => BMPool.Abandon(gameObject)));
		seq.Insert(0f, HOTween.To(transform, 0.15f, new TweenParms().Prop("localScale", Vector3.one * 1.2f).Ease(EaseType.EaseOutBack)));
		seq.Insert(0.15f, HOTween.To(transform, 0.15f, "localScale", Vector3.one));
		seq.Insert(0.3f, HOTween.To(transform, 0.4f, "position", transform.position + Vector3.up * 0.5f));
		seq.Insert(0.3f, HOTween.To(text, 0.4f, "color", color));
		seq.Play();
	}
}
