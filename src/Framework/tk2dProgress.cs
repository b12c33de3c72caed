using UnityEngine;

// The game's progress bar on tk2d sprites: Percent (0-100) scales the fill object along x.
public class tk2dProgress : MonoBehaviour
{
    public Transform bar;
    float percent;

    public float Percent
    {
        get { return percent; }
        set
        {
            percent = Mathf.Clamp(value, 0f, 100f);
            if (bar != null) bar.localScale = new Vector3(percent / 100f, bar.localScale.y, bar.localScale.z);
        }
    }
}
