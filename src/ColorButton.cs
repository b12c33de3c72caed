/*
 * Tints a target object while a tk2dButton is pressed: Awake subscribes to the button's down and
 * up events and caches whichever of five colour-bearing components the target has, Start records
 * the current colour as originalColor, and each event writes one colour into every cached
 * component. On press that is downColor, or a random palette entry when randomColor is set; on
 * release it is originalColor or upColor depending on upColorOriginal.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour
{
	public tk2dButton button;
	public UnityEngine.GameObject targetObject;
	public bool upColorOriginal;

	public Color downColor = Color.white;
	public Color upColor = Color.white;
	public Color originalColor = Color.white;

	private tk2dSprite sprite;
	private tk2dSlicedSprite slicedSprite;
	private tk2dTextMesh textMesh;
	private PlaneRoundSpotObject planeRound;
	private PlaneMeshObject planeMesh;

	void Awake()
	{
		button.ButtonDownEvent += OnMsgButtonDown;
		button.ButtonUpEvent += OnMsgButtonUp;

		sprite = targetObject.GetComponent<tk2dSprite>();
		slicedSprite = targetObject.GetComponent<tk2dSlicedSprite>();
		textMesh = targetObject.GetComponent<tk2dTextMesh>();
		planeRound = targetObject.GetComponent<PlaneRoundSpotObject>();
		planeMesh = targetObject.GetComponent<PlaneMeshObject>();

		if( randomColor == true ) {
			// Random.Range with integers excludes its upper bound, so the index runs 0 to 5 across
			// the six palette colours.
			int nColorNoWrite = Random.Range(0, colors.Length);
			downColor = colors[nColorNoWrite];
		}
	}

	void Start()
	{
		SetOriginalColor();
	}

    /// <summary>
    /// When the target has several of these components, later checks overwrite earlier ones, so
    /// planeMesh's colour wins over the text mesh, which wins over the sprites.
    /// </summary>
    public void SetOriginalColor()
    {
		if( null != sprite ) {
			originalColor = sprite.color;
		}

		if( null != slicedSprite ) {
			originalColor = slicedSprite.color;
		}

		if( null != textMesh ) {
			originalColor = textMesh.color;
		}

		if( null != planeRound ) {
			originalColor = planeRound.color;
		}

		if( null != planeMesh ) {
			originalColor = planeMesh.color;
		}
    }

	private static Color[] colors = {
		Color.red,
		Color.green,
		Color.blue,
		Color.cyan,
		Color.magenta,
		Color.yellow
	};

	public bool randomColor = false;

	private void OnMsgButtonDown( tk2dButton button )
	{
		if( randomColor == true ) {
			int nColorNoWrite = Random.Range(0, colors.Length);
			downColor = colors[nColorNoWrite];
		}			
		ChangeColor( downColor ); 
	}

	private void OnMsgButtonUp( tk2dButton button )
	{
		if( upColorOriginal ) {
			ChangeColor( originalColor ); 
		} else {
			ChangeColor( upColor );
		}
	}

	private void ChangeColor( Color tempColor )
	{
		if( null != sprite ) {
			sprite.color = tempColor;
		}

		if( null != slicedSprite ) {
			slicedSprite.color = tempColor;
		}

		if( null != textMesh ) {
			textMesh.color = tempColor;
			// Unlike the other components, the text mesh is committed after its colour changes so
			// the new colour reaches its mesh.
			textMesh.Commit();
		}

		if( null != planeRound ) {
			planeRound.color = tempColor;
		}

		if( null != planeMesh ) {
			planeMesh.color = tempColor;
		}
	}
}
