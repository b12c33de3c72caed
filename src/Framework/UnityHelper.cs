using UnityEngine;
using UnityEngine.EventSystems;

public static class UnityHelper
{
    // Depth-first search of the whole tree below go (go itself included) for an object of that name.
    public static Transform FindTheChild(GameObject go, string childName)
    {
        return UIUtil.FindTransform(go.transform, childName);
    }

    public static T GetTheChildComponent<T>(GameObject go, string childName) where T : Component
    {
        Transform child = FindTheChild(go, childName);
        return child != null ? child.GetComponent<T>() : null;
    }

    public static bool IsPointerOverUI()
    {
        EventSystem eventSystem = EventSystem.current;
        if (eventSystem == null) return false;
        return Input.touchCount > 0 ? eventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId) : eventSystem.IsPointerOverGameObject();
    }

    // Keeps a running local total of every awarded item, PlayerPrefs "Item_<id>".
    public static void SaveItem(int id, int quantity)
    {
        string key = "Item_" + id;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + quantity);
        PlayerPrefs.Save();
    }
}
