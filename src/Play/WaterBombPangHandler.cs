using System.Collections;
using UnityEngine;

// Burst of a water bomb going off; removes itself once it has played.
public class WaterBombPangHandler : BMRecycler
{
	public void Play()
	{
		StartCoroutine(CoRemove());
	}

	IEnumerator CoRemove()
	{
		yield return new WaitForSeconds(2f);
		if (this != null)
			Destroy(gameObject);
	}

	void OnDisable()
	{
		if (this != null)
			Destroy(gameObject);
	}
}
