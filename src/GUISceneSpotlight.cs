using Holoville.HOTween;
using UnityEngine;

// The spotlight that scene transitions close over the screen and open again: the Resources prefab "Spotlight/<name>",
// whose scale is the size of the lit hole. Without the prefab nothing is drawn and the transition only waits.
public static class GUISceneSpotlight
{
    static GameObject spot;

    public static void Show(float duration, string name)
    {
        if (spot == null)
        {
            GameObject prefab = Resources.Load<GameObject>("Spotlight/" + name);
            if (prefab == null)
                return;
            spot = Object.Instantiate(prefab);
            Object.DontDestroyOnLoad(spot);
        }
        spot.transform.localScale = Vector3.one;
        HOTween.To(spot.transform, duration, "localScale", Vector3.zero);
    }

    public static void Hide(float duration, string name)
    {
        if (spot == null)
            return;
        GameObject shown = spot;
        spot = null;
        HOTween.To(shown.transform, duration, new TweenParms().Prop("localScale", Vector3.one).OnComplete(() => Object.Destroy(shown)));
    }
}
