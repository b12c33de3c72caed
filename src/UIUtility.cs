/*
 * Returns the Transform's existing component of the given type, adding one only when none is
 * found.
 */
using UnityEngine;

public class UIUtility {
    public static Component GetOrAddComponent (Transform t, System.Type compType) {
        var comp=t.gameObject.GetComponent(compType);
        if (comp==null)
        {
            comp=t.gameObject.AddComponent(compType);
        }
        return comp;
    }
}
