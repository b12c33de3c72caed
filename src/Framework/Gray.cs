using UnityEngine;
using UnityEngine.UI;

// Greys out the Graphic on its object by swapping in a shared grey material; DisableGray puts the old one back.
public class Gray : MonoBehaviour
{
    static Material grayMaterial;
    Material original;
    bool isGray;

    public void EnableGray()
    {
        if (isGray) return;
        Graphic graphic = GetComponent<Graphic>();
        if (grayMaterial == null) grayMaterial = new Material(Shader.Find("UI/Gray"));
        original = graphic.material;
        graphic.material = grayMaterial;
        isGray = true;
    }

    public void DisableGray()
    {
        if (!isGray) return;
        GetComponent<Graphic>().material = original;
        isGray = false;
    }
}
