/*
 * Plays effects and music for the whole game through one lazily created BMSound that survives
 * scene loads. Play looks up the clip with GetData and refuses it when its per-name cap is
 * reached. It then reuses an idle pooled source or adds a new one. PlayBGM and StopBGM drive a
 * separate music source through coroutines that cancel each other, so the newest music call takes
 * effect. BMSoundHelper sits in front and applies the player's on/off settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Sound player: a clip named N is the AudioData (clip and volume 0-100) on the prefab Resources/AudioPrefab/N.
// Effects play on a pool of AudioSources, each clip capped at its channel count; one more source plays the music.
public class BMSound : MonoBehaviour
{
    const float BGMFadeTime = 0.5f;

    static BMSound instance;

    public static BMSound Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("BMSound");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<BMSound>();
            }
            return instance;
        }
    }

    // Log a warning when an effect is skipped because its clip already plays on all its channels.
    public bool warnOnSkip = true;

    /// <summary>
    /// Caches misses too: a missing prefab is stored as null, so its warning is logged once and
    /// later calls return at once.
    /// </summary>
    readonly Dictionary<string, AudioData> clips = new Dictionary<string, AudioData>();
    readonly Dictionary<string, int> maxChannels = new Dictionary<string, int>();
    /// <summary>
    /// Grows by one source whenever every source is busy and is never shrunk. Each source's name is
    /// the clip it last played, and the cap and IsPlaying match on that name.
    /// </summary>
    readonly List<AudioSource> channels = new List<AudioSource>();
    AudioSource bgm;
    string bgmName;

    AudioData GetData(string clipName)
    {
        AudioData data;
        if (clips.TryGetValue(clipName, out data)) return data;
        GameObject prefab = Resources.Load<GameObject>(AppConst.AUDIO + clipName);
        data = prefab != null ? prefab.GetComponent<AudioData>() : null;
        if (data == null) Debug.LogWarning("BMSound: no sound " + clipName);
        clips[clipName] = data;
        return data;
    }

    public void SetMaxChannel(string clipName, int max)
    {
        maxChannels[clipName] = max;
    }

    public void Play(string clipName, bool isLoop, float volume)
    {
        AudioData data = GetData(clipName);
        if (data == null) return;
        int max;
        // Names without SetMaxChannel have no cap. Example: with a cap of 2 and two sources
        // already playing that name, a third call is skipped.
        if (maxChannels.TryGetValue(clipName, out max) && channels.FindAll(c => c.isPlaying && c.name == clipName).Count >= max)
        {
            if (warnOnSkip) Debug.LogWarning("BMSound: skipped " + clipName + ", all its channels play");
            return;
        }
        AudioSource source = channels.Find(c => !c.isPlaying);
        if (source == null)
        {
            GameObject go = new GameObject();
            go.transform.SetParent(transform, false);
            source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            channels.Add(source);
        }
        source.name = clipName;
        source.clip = data.Clip;
        source.loop = isLoop;
        // Example: volume 0.5 with an AudioData volume of 80 gives 0.4.
        source.volume = volume * data.Volume / 100f;
        source.Play();
        // Armed after the clip is set, so the observer reads this clip's length. A looping clip
        // gets no end time.
        source.RegisterAudioObserver().Watch();
    }

    public bool IsPlaying(string clipName)
    {
        // bgmName changes only after a delayed start has finished waiting, so until then the old
        // name still matches.
        if (bgm != null && bgm.isPlaying && bgmName == clipName) return true;
        return channels.Exists(c => c.isPlaying && c.name == clipName);
    }

    public void PlayBGM(string clipName, float delay, bool loop, bool fadeIn)
    {
        AudioData data = GetData(clipName);
        if (data == null) return;
        if (bgm == null)
        {
            bgm = gameObject.AddComponent<AudioSource>();
            bgm.playOnAwake = false;
        }
        // Cancels a pending start, stop or fade so that the newest music call wins.
        StopAllCoroutines();
        StartCoroutine(CoPlayBGM(clipName, data, delay, loop, fadeIn));
    }

    IEnumerator CoPlayBGM(string clipName, AudioData data, float delay, bool loop, bool fadeIn)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);
        bgmName = clipName;
        bgm.clip = data.Clip;
        bgm.loop = loop;
        bgm.Play();
        yield return Fade(fadeIn ? 0f : data.Volume / 100f, data.Volume / 100f, fadeIn ? BGMFadeTime : 0f);
    }

    public void StopBGM(float delay, bool fadeOut, float fadeTime)
    {
        if (bgm == null) return;
        StopAllCoroutines();
        StartCoroutine(CoStopBGM(delay, fadeOut ? fadeTime : 0f));
    }

    IEnumerator CoStopBGM(float delay, float fadeTime)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);
        // Starts from the current volume, so stopping mid fade-in fades down from the partly
        // raised level. With fadeTime 0 the volume drops at once.
        yield return Fade(bgm.volume, 0f, fadeTime);
        bgm.Stop();
        bgmName = null;
    }

    /// <summary>
    /// Example: a time of 0.5 from 0 to 0.6 gives about 0.3 after 0.25 seconds. The last assignment
    /// lands exactly on the target, and a time of 0 sets it at once.
    /// </summary>
    IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            bgm.volume = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        bgm.volume = to;
    }
}

// What the game calls: on/off settings kept in PlayerPrefs, effects only while SFX is on, music only while BGM is on.
public static class BMSoundHelper
{
    public static bool EnableBGM
    {
        get { return PlayerPrefs.GetInt("EnableBGM", 1) == 1; }
        // A key that was never set reads as 1, which means on. The setter saves at once but does
        // not stop music that is already playing.
        set { PlayerPrefs.SetInt("EnableBGM", value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static bool EnableSFX
    {
        get { return PlayerPrefs.GetInt("EnableSFX", 1) == 1; }
        set { PlayerPrefs.SetInt("EnableSFX", value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static void Play(string clipName, bool isLoop = false, float volume = 1f)
    {
        // With SFX off, the clip is not even loaded.
        if (EnableSFX) BMSound.Instance.Play(clipName, isLoop, volume);
    }

    public static bool IsPlaying(string clipName)
    {
        return BMSound.Instance.IsPlaying(clipName);
    }

    public static void PlayBGM(string clipName, float delay, bool loop, bool fadeIn)
    {
        if (EnableBGM) BMSound.Instance.PlayBGM(clipName, delay, loop, fadeIn);
    }

    public static void StopBGM(float delay, bool fadeOut, float fadeTime)
    {
        // Runs regardless of EnableBGM, so music can still be stopped after it is switched off.
        BMSound.Instance.StopBGM(delay, fadeOut, fadeTime);
    }

    public static void SetMaxChannelForClip(string clipName, int max)
    {
        BMSound.Instance.SetMaxChannel(clipName, max);
    }
}
