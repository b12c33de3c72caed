using System.Collections;
using UnityEngine;

// Splash of a honey cover laid or broken; removes itself once it has played.
public class HoneyCrashHandler : BMRecycler
{
	public void Play()
	{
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
