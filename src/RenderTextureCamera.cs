/*
 * Renders the camera on demand into a temporary render texture and copies the pixels into a
 * Texture2D. Awake disables the camera so that it draws only when these methods call Render, and
 * with useFullScreen it takes the size from the current screen resolution. Each method saves
 * RenderTexture.active, points it at the temporary target, then restores it and releases the
 * target.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RenderTextureCamera : MonoBehaviour
{
	public int width = 256 ;
	public int height = 256 ;
	public bool useFullScreen = false ;
	public bool useMipMap = false ;

	void Awake()
	{	
		if( useFullScreen == true )
		{
			Resolution res = Screen.currentResolution ;
			width = res.width ;
			height = res.height ;
		}

		GetComponent<Camera>().enabled = false;
	}

	public Texture2D BuildTexture2D() 
	{
		RenderTexture renderTargetBackup = null ;
		// The 16 is the depth buffer bits; the texture is borrowed from Unity's pool, which is why
		// every method releases it at the end.
		RenderTexture renderTarget = RenderTexture.GetTemporary( width, height, 16) ;
		GetComponent<Camera>().targetTexture = renderTarget ;
		
		renderTargetBackup = RenderTexture.active ;
		RenderTexture.active = renderTarget ;
		GetComponent<Camera>().Render() ;
		var tmex = new Texture2D( width, height, TextureFormat.ARGB32, useMipMap) ;
		// ReadPixels copies from RenderTexture.active, which is why active was switched to the
		// target first.
		tmex.ReadPixels( new Rect(0, 0, width, height), 0, 0 ) ;
		tmex.Apply() ;
		RenderTexture.active = renderTargetBackup ;
		RenderTexture.ReleaseTemporary( renderTarget ) ;

		return tmex ;
	}

	public void BuildTexture2D( ref Texture2D texture2d ) 
	{
		RenderTexture renderTargetBackup = null ;
		RenderTexture renderTarget = RenderTexture.GetTemporary( width, height, 16) ;
		GetComponent<Camera>().targetTexture = renderTarget ;
		
		renderTargetBackup = RenderTexture.active ;
		RenderTexture.active = renderTarget ;
		GetComponent<Camera>().Render() ;
		// The given texture is read into at 0,0 rather than recreated, so it must already exist
		// and be at least width by height.
		texture2d.ReadPixels( new Rect(0, 0, width, height), 0, 0 ) ;
		texture2d.Apply() ;
		RenderTexture.active = renderTargetBackup ;
		RenderTexture.ReleaseTemporary( renderTarget ) ;
	}

	public void Clear()
	{
		RenderTexture renderTargetBackup = null ;
		RenderTexture renderTarget = RenderTexture.GetTemporary( width, height, 16) ;
		GetComponent<Camera>().targetTexture = renderTarget ;
		
		renderTargetBackup = RenderTexture.active ;
		RenderTexture.active = renderTarget ;

		int cullingMaskBackup = GetComponent<Camera>().cullingMask ;
		// A zero mask culls every layer, so Render draws no objects into the target.
		GetComponent<Camera>().cullingMask = 0 ;
		GetComponent<Camera>().Render() ;

		var tmex = new Texture2D( width, height, TextureFormat.ARGB32, useMipMap) ;
		tmex.ReadPixels( new Rect(0, 0, width, height), 0, 0 ) ;
		tmex.Apply() ;
		Destroy( tmex ) ;

		GetComponent<Camera>().cullingMask = cullingMaskBackup ;
		RenderTexture.active = renderTargetBackup ;
		RenderTexture.ReleaseTemporary( renderTarget ) ;
	}
}
