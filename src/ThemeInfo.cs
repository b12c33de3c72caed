/// <summary>
/// Serializable pairing of a theme name with its tk2d sprite collections.
/// </summary>
[System.Serializable]
public class ThemeInfo
{
	public string themeName;
	public tk2dSpriteCollectionData[] collections;
}
