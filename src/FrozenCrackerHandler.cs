/*
 * Short-lived effect: Play destroys the game object after 1.2 seconds, and disabling the object
 * destroys it at once.
 */
using UnityEngine;
using System.Collections;
using PriveLio;
using PriveLio.Diagnostics;

public class FrozenCrackerHandler : BMRecycler
{
    public void DoDataExchange()
    {
    }

    public void Play()
    {
        StartCoroutine(StartAnimation());
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1.2f);
        Debugger.Assert(this != null, "FrozenCrackerHandler  == null");
        // Unity's overloaded null check skips the destroy if the object was already destroyed.
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    void OnDisable()
    {
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
