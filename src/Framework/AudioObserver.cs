using UnityEngine;

// Watches one AudioSource and stops it when a non-looping clip has played its length, so the source reads as
// free again (BMSound reuses sources that are not playing).
public class AudioObserver : MonoBehaviour
{
    AudioSource source;
    float endTime = -1f;

    public void Watch()
    {
        source = GetComponent<AudioSource>();
        endTime = source.loop || source.clip == null ? -1f : Time.time + source.clip.length;
    }

    void Update()
    {
        if (endTime < 0f || Time.time < endTime) return;
        endTime = -1f;
        source.Stop();
    }
}
