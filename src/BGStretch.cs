/*
 * At Start, scales a background renderer to fill the tk2d camera's screen extents, either
 * uniformly or stretched per axis. tk2d sprites are scaled through the sprite's scale, other
 * renderers through the transform.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class BGStretch : MonoBehaviour 
{
    public bool rateMaintain = true;
    public tk2dCamera cam;

	void Start () 
    {
		StretchScale();	
	}


    private void StretchScale()
    {
        if( GetComponent<Renderer>() == null )
        {
            return;
        }

        // Both scales are reset to one first, so bounds give the unscaled size that the ratios
        // divide by.
        transform.localScale = Vector3.one;

        tk2dBaseSprite tk2d_sprite = GetComponent<tk2dBaseSprite>();
        if( tk2d_sprite != null )
        {
            tk2d_sprite.scale = Vector3.one;
        }

        Vector3 original_size = GetComponent<Renderer>().bounds.size;


        float fScaleHeight = cam.ScreenExtents.height / original_size.y;
        float fScaleWidth = cam.ScreenExtents.width / original_size.x;

        
        if( rateMaintain )
        {
            // Keeping the ratio takes the larger factor, so the image covers the screen and crops
            // the other axis. For example, extents of 20x10 over a 10x10 sprite give 2 and 1, so
            // the scale is 2.
            float fMaxScale = fScaleWidth >= fScaleHeight ? fScaleWidth : fScaleHeight;
            if (tk2d_sprite != null)
            {
                tk2d_sprite.scale = new Vector3(fMaxScale, fMaxScale, 1f);
            }
            else
            {
                transform.localScale = new Vector3(fMaxScale, fMaxScale, 1f);
            }
        }
        else
        {
            if (tk2d_sprite != null)
            {
                tk2d_sprite.scale = new Vector3(fScaleWidth, fScaleHeight, 1f);
            }
            else
            {
                transform.localScale = new Vector3(fScaleWidth, fScaleHeight, 1f);
            }
        }
    }
}
