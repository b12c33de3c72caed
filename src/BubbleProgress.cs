/*
 * Drives a score bar with star markers. Init takes the star score thresholds, resets the bar and
 * every star effect, and places each star along the bar in proportion to its threshold.
 * SetProgress is then called with each new score: it fills the bar, writes the earned star count
 * into the ScoreInfo, and starts a fly-in animation for each newly reached star. Every animation
 * sequence is tagged with this component's instance ID so a later Init can force it to finish.
 */
using UnityEngine;
using System;

public class BubbleProgress : MonoBehaviour 
{
    public tk2dProgress scoreProgress;
	public tk2dSprite[] stars;
	public tk2dSprite[] starEffects;
	public GameObject[] starEffectRoots;
	public ParticleSystem[] starParticle;

	Bounds bound;

	/// <summary>
	/// Thresholds per star. The last entry is the full-bar score and is the divisor for both bar
	/// fill and star placement.
	/// </summary>
	int[] scores = new int[3];
	int star = 0;
	/// <summary>
	/// Keeps OnThreeStar to a single call until the next Init resets it.
	/// </summary>
	bool bCheck = false;

    public Action OnThreeStar;

	public void Init(int[] _scores)
	{
        if(_scores == null || _scores.Length == 0)
            return;
		
        // Snaps any running star sequences, which AnimationStar tags with this ID, to their end
        // state before the effects are reset below.
        Holoville.HOTween.HOTween.Complete(GetInstanceID().ToString());
        
		bound = new Bounds( scoreProgress.transform.position, Vector3.zero );
		bound.Encapsulate( scoreProgress.GetComponent<Renderer>().bounds );
        scoreProgress.Percent = 0;
		
		scores = _scores;
		star = 0;
		bCheck = false;
        for(int i = 0; i < stars.Length; ++i)
        {
			stars[i].spriteName = "obj_star_empty";
			starEffectRoots[i].transform.localPosition = new Vector3(0,-8,-3 );
            starEffects[i].gameObject.SetActive(false);
			starParticle[i].Stop();
			
			Vector3 starPos = stars[i].transform.localPosition;

			// Star x is the left edge plus the threshold's share of the bar width. For example,
			// thresholds {1000, 2000, 4000} on an 8-unit bar give x = -2, 0 and 4. A final
			// threshold of 0 puts every star at the left edge.
			if (scores[scores.Length-1] == 0)
				starPos.x = (-bound.size.x / 2);
			else
            	starPos.x = (-bound.size.x/2 ) + ((float)scores[i]/scores[scores.Length-1]*bound.size.x);
            stars[i].gameObject.transform.localPosition = starPos;
        }
	}

    public void SetProgress(ScoreInfo scoreInfo)
	{
        int score = scoreInfo.score;
		scoreProgress.Percent = ((float)score/scores[scores.Length-1] * 100);
        for(int i = 0; i < stars.Length; ++i)
        {
            if(score >= scores[i])
            {
                // Init deactivates every effect, so each star animates only the first time its
                // threshold is met.
                if(starEffects[i].gameObject.activeSelf == false)
                    AnimationStar(i);

                // The last threshold met in loop order sets the count, so with ascending
                // thresholds this is the highest star reached.
                scoreInfo.star = i+1;
                star = scoreInfo.star;

                if (star == stars.Length && bCheck == false && OnThreeStar != null)
                {
                    OnThreeStar();

                    bCheck = true;
                }
            }
        }
	}

	private void AnimationStar(int index)
	{
		BMSoundHelper.Play("play_star" + (index + 1));
		starEffects[index].gameObject.SetActive(true);
		starEffects[index].transform.localScale = Vector3.zero;
		starEffects[index].color = new Color(1,1,1,0);
		Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence(
			new Holoville.HOTween.SequenceParms()
				.Id( GetInstanceID().ToString() )
				.OnComplete( () => {
					BMSoundHelper.Play("play_progress");
					starParticle[index].Play(); 
				}));
		// For the first half second the effect pops to double size with a bounce while fading in
		// from transparent.
		seq.Insert(0.0f, 
			Holoville.HOTween.HOTween.To( starEffects[index].transform, 0.5f, 
				new Holoville.HOTween.TweenParms().Prop( "localScale", Vector3.one * 2f ) 
													.Ease( Holoville.HOTween.EaseType.EaseOutBounce)));
		seq.Insert(0.0f, 
			Holoville.HOTween.HOTween.To( starEffects[index], 0.5f, 
				new Holoville.HOTween.TweenParms().Prop( "color", new Color(1,1,1, 1)) ));

		// The curved flight runs from the effect's current world position, through a point offset
		// right and down, to one unit toward negative z from the target star.
		Vector3[] paths = new Vector3[3]{
			starEffects[index].transform.position,
			new Vector3(starEffects[index].transform.position.x + 1, starEffects[index].transform.position.y - 0.5f, starEffects[index].transform.position.z),
			stars[index].transform.position + Vector3.back * 1,
        };

		// For the second half second the root follows the path while the effect shrinks back to
		// normal size and spins one full turn. The sound and particles in OnComplete run only
		// after this ends.
		seq.Insert(0.5f,
			Holoville.HOTween.HOTween.To(starEffectRoots[index].transform, 0.5f, 
				new Holoville.HOTween.TweenParms().Prop( "position", new Holoville.HOTween.Plugins.PlugVector3Path( paths, Holoville.HOTween.PathType.Curved ) )));
		seq.Insert(0.5f, 
			Holoville.HOTween.HOTween.To( starEffects[index].transform, 0.5f, 
				new Holoville.HOTween.TweenParms().Prop( "localScale", Vector3.one )));
		seq.Insert(0.5f, 
			Holoville.HOTween.HOTween.To( starEffects[index].transform, 0.5f, 
				new Holoville.HOTween.TweenParms().Prop( "localRotation", new Holoville.HOTween.Plugins.PlugQuaternion(new Vector3(0, 0, -360), Holoville.HOTween.EaseType.Linear, true).Beyond360()  )));
		seq.Play();

	}
	
	public int GetStar()
	{
		return star;
	}
}
