/*
 * A recyclable object whose only job is setting its tk2d sprite name and color.
 */
using UnityEngine;

public class BabyLoverDuckHandler : BMRecycler
{
	public tk2dSprite sprite;
	
	public void SetSprite(string spriteName, Color color)
	{
		sprite.spriteName = spriteName;
		sprite.color = color;
	}
}
