/*
 * Shows short-lived floating text. SetData and DoDataExchange pop the text in, drift it upward
 * while it fades, and then destroy the object. ShowQuestPoint shows formatted, colored text that
 * fades out over one second and then returns the object to BMPool instead of destroying it.
 */
using UnityEngine;
using TMPro;
using PriveLio.ioc;


public class BubbleScoreHandler : BMRecycler
{
    public TextMeshPro text;

    /// <summary>
    /// Holds the DoDataExchange sequence so OnDisable can kill it before its destroy callback runs.
    /// </summary>
    Holoville.HOTween.Sequence seq;

    public void SetData(string message)
    {
        text.text = message;
        DoDataExchange();
    }

    public void DoDataExchange()
    {
        text.color = Color.white;

        // Starts at half size so the pop below grows it from 0.5 past 1.2 and back to 1.
        this.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        seq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms()
                                    .OnComplete(()=>
                                    {
                                        // Unity's overloaded null check skips the destroy if the
                                        // object was already destroyed while the tween ran.
                                        if(this != null)
                                            Destroy(this.gameObject);
                                    }));
        seq.Insert(0.0f, Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.15f,
            new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one * 1.2f).Ease(Holoville.HOTween.EaseType.EaseOutBack)));
        seq.Insert(0.15f, Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.15f,
            new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one )));
            
        // The rise target is computed now from the current position, so the text ends 0.5 units
        // above wherever it was when the sequence was built.
        seq.Insert(0.3f, Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f,
            new Holoville.HOTween.TweenParms().Prop("position", this.gameObject.transform.position + Vector3.up * 0.5f) ) );
        seq.Insert(0.3f, Holoville.HOTween.HOTween.To(text, 0.3f,
            new Holoville.HOTween.TweenParms().Prop("color", new Color(1,1,1,0) )));
        seq.Play();
    }
    
	public void ShowQuestPoint( int point, string format, Color color )
	{
		Color fadeTo = color;
		text.color = fadeTo;
		// For example, a format of "+{0}" with point 30 shows "+30".
		text.text = string.Format(format, point);
		
		gameObject.transform.localScale = Vector3.one * 1.2f;
		// Color is a struct, so clearing alpha here changes only the fade target, not the color
		// already applied to the text.
		fadeTo.a = 0;
		
		Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms()
			.OnComplete(()=>
			{
				BMPool.Abandon(gameObject);
			}));
		Holoville.HOTween.TweenParms tp = new Holoville.HOTween.TweenParms();
		tp.Prop("color", fadeTo);
		tp.Ease(Holoville.HOTween.EaseType.EaseOutQuad);
		seq.Insert(0, Holoville.HOTween.HOTween.To(text, 1f,
			"color", fadeTo));
		seq.Play();
	}
    
    /// <summary>
    /// Destroys the object whenever it is disabled, and kills the stored sequence so its OnComplete
    /// cannot run later.
    /// </summary>
    void OnDisable()
    {
        if(this != null)
            Destroy(this.gameObject);

        if(seq != null)
        {
            Holoville.HOTween.HOTween.Kill(seq);
            seq = null;
        }
    }
}
