/*
 * Loads assets from Resources: prefabs, logging a miss and returning null, and sprites built from
 * a whole texture or from an item's configured icon.
 */
using UnityEngine;

public class ResManager : Singleton<ResManager>
{
    public GameObject LoadPrefab(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null) Debug.LogError("ResManager.LoadPrefab: no prefab at " + path);
        return prefab;
    }

    public Sprite LoadSprite(Texture2D texture)
    {
        if (texture == null) return null;
        // The rect covers the full texture and the pivot is at its centre.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    // The item's icon from ItemConfig, under Resources/UI/props/ like the other item icons.
    public Sprite LoadSprite(int itemId)
    {
        return LoadSprite(Resources.Load<Texture2D>("UI/props/" + ConfigManager.ItemConfg.dicInfo[itemId].icon));
    }
}
