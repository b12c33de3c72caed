/*
 * Returns the AudioObserver on the source's game object, adding one only when none exists, so
 * repeated calls share a single component.
 */
using UnityEngine;

public static class AudioSourceExtensionsForAudioObserver
{

	public static AudioObserver RegisterAudioObserver(this AudioSource source)
	{
		AudioObserver observer = source.gameObject.GetComponent<AudioObserver>();

		if(null == observer)
			observer = source.gameObject.AddComponent<AudioObserver>();

		return observer;
	}
}
