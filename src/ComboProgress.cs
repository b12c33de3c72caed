/*
 * Drives a combo gauge: InitGauge stops running tweens, hides the full marker, label and arrow and
 * parks the line at the bottom, while SetGauge tweens the line up in proportion to popCombo over
 * comboCount, plays a fill or max sound and pops up a label for combos above one. Once full,
 * SetGauge ignores calls until InitGauge runs again.
 */
using UnityEngine;
using TMPro;
using Holoville.HOTween;

public class ComboProgress : MonoBehaviour {

	public GameObject	gaugeFull;
	public GameObject	gaugeLine;
	public GameObject	arrow;
	public TextMeshPro	comboText;

	private bool		isFullGauge;

	public void InitGauge()
	{
		HOTween.Kill(gaugeLine.transform);
		if (comboText != null) {
			HOTween.Kill (comboText.transform);
			comboText.gameObject.SetActive (false);
		}
		gaugeFull.SetActive(false);
		gaugeLine.transform.localPosition = new Vector3 (0, -0.8f, -1.5f);
		isFullGauge = false;
		arrow.SetActive (false);
	}
		
	public void SetGauge(int comboCount, int popCombo)
	{
		if(popCombo != 0 && isFullGauge == false)
		{
			HOTween.Kill(gaugeLine.transform);

			if (popCombo >=	comboCount)
			{
				BMSoundHelper.Play("16_charging Booster max", false);
				gaugeFull.SetActive(true);
			}
			else
			{
				BMSoundHelper.Play("54_common fill", false);
			}

			float percuent = Mathf.Min(1f, (float)popCombo / (float)comboCount);
			// The line runs from y -0.8 to 0.8; popCombo 3 of comboCount 4 gives 0.75 and y 0.4,
			// and counts past the target clamp to the top.
			float pos = -0.8f + 1.6f * percuent;

			if (percuent >= 1)
			{
				isFullGauge = true;
			}

			Vector3 vPosition = new Vector3(0f, pos, -1.5f);
			HOTween.To(gaugeLine.transform, 0.3f, new TweenParms().Prop("localPosition", vPosition));

			if (comboText != null)
			{
				if (popCombo > 1)
				{
					HOTween.Kill (comboText.transform);
					comboText.text = string.Format ("Combo\n x{0}", popCombo);
					comboText.transform.localPosition = new Vector3 (0, 0, 3f);
					comboText.gameObject.SetActive (true);
					Sequence seq = new Sequence (new SequenceParms ().OnComplete (delegate() {
						if (comboText != null) {
							comboText.gameObject.SetActive (false);
						}
					}));
					// The label rises to y 2.2 in the first half second, the tween inserted at one
					// second brings it back down, and the sequence's completion hides it.
					seq.Insert (0, HOTween.To (comboText.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 2.2f, 3f))));
					seq.Insert (1, HOTween.To (comboText.transform, 0.5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 3f))));
					seq.Play ();
				}
			}

		}
	}

	public void SetArrow(bool isActive)
	{
		arrow.SetActive (isActive);
	}
}
