/*
 * Cleans up a recyclable crash object: Play destroys it two seconds later, and disabling destroys
 * it at once.
 */
using UnityEngine;
using System.Collections;
using PriveLio.Diagnostics;

public class BallCrashHandler : BMRecycler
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
        yield return new WaitForSeconds(2);

        Debugger.Assert(this != null, "BallCrashHandler  == null");
        // Unity's overloaded comparison makes this equal null once the object is destroyed during
        // the wait, which skips a second Destroy.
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
