using System.Collections;
using UnityEngine;

// Splinters of a wood bubble that is hit. With autoRemove it removes itself once it has played;
// otherwise it stays until it is disabled.
public class WoodCrashHandler : BMRecycler
{
	public void Play(bool autoRemove)
	{
		if (autoRemove)
			StartCoroutine(CoRemove());
	}

	IEnumerator CoRemove()
	{
		yield return new WaitForSeconds(1.2f);
		if (this != null)
			Destroy(gameObject);
	}

	void OnDisable()
	{
		if (this != null)
			Destroy(gameObject);
	}
}
