/*
 * Serializable per-theme settings: a base with name, offset, enabled flag and colour, plus
 * subclasses adding a sprite reference or a second colour.
 */
using UnityEngine;

[System.Serializable]
public class ThemeItem
{
	public string themeName;
	public Vector2 offset;
	public bool enabled = true;
	public Color color = Color.white;
}

[System.Serializable]
public class ThemeItemSprite : ThemeItem
{
	public tk2dSpriteCollectionData collection;
	public string spriteName = "";
}

[System.Serializable]
public class ThemeItemColorUpDown : ThemeItem
{
	public Color downColor = Color.white;	
}
