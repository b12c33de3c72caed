/*
 * Shows a signed count that pops in, floats up and fades, then destroys its own object. SetData
 * sets the text and colour and starts DoDataExchange, whose single sequence runs to 0.6 seconds
 * and destroys the object when it completes; disabling the object destroys it as well.
 */
using PriveLio.Diagnostics ;
using UnityEngine;
using TMPro;
using Holoville.HOTween;

public class RemainPlusMinusHandler : BMRecycler
{
	public TextMeshPro text ;

	public void SetData( int count )
	{
		// The sign is written apart from the magnitude taken by Mathf.Abs, so -3 shows as "- 3",
		// and zero takes the positive branch as "+ 0".
		text.text = string.Format( (count < 0 ?"- {0}" :"+ {0}" ), Mathf.Abs( count ) ) ;
		text.color = (count < 0) ?new Color( 255/255.0f, 41/255.0f, 32/255.0f, 1.0f ) :new Color( 0/255.0f, 255/255.0f, 69/255.0f, 1.0f ) ;

		DoDataExchange();
	}
	
	public void DoDataExchange()
	{
		gameObject.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f ) ;
		Sequence mySequence = new Sequence( new SequenceParms()
													.OnComplete( () => { 
														Debugger.Assert( this != null, "RemainPlusMinusHandler  == null" ) ;
														if( this != null )
															Destroy( gameObject ) ; 
											} ) ) ;
		mySequence.Insert( 0.0f, HOTween.To( gameObject.transform,
						0.15f,
						new TweenParms().Prop( "localScale", Vector3.one * 1.2f ).Ease(EaseType.EaseOutBack) ) ) ;

		mySequence.Insert( 0.15f, HOTween.To( gameObject.transform,
						0.15f,
						new TweenParms().Prop( "localScale", Vector3.one ) ) ) ;
		
		mySequence.Insert( 0.3f, HOTween.To( gameObject.transform,
						0.3f,
						new TweenParms().Prop( "position", gameObject.transform.position + Vector3.up * 0.5f ) ) ) ;

		mySequence.Insert( 0.3f, HOTween.To( text,
						0.3f,
						new TweenParms().Prop( "color", new Color( 1, 1, 1, 0 ) ) ) ) ;
		
		mySequence.Play() ;
	}
  
	private void OnDisable() 
	{
		if( this != null )
			Destroy( gameObject ) ;
	}
}
