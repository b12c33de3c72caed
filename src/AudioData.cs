/*
 * Component pairing an audio clip with an integer volume, 50 by default.
 */
using UnityEngine;

public class AudioData : MonoBehaviour
{
	public AudioClip Clip;

	public int Volume = 50;
}
