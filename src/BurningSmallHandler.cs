/*
 * Self-destroying effect object. Play destroys it after two seconds, and disabling it destroys it
 * at once, which also stops the pending coroutine.
 */
using UnityEngine;
using PriveLio.ioc;

using System.Collections;
using System.Collections.Generic;

public class BurningSmallHandler : BMRecycler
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
        yield return new WaitForSeconds(2.0f);

        PriveLio.Diagnostics.Debugger.Assert(this != null, "BurningBigHandler  == null");

        // Unity's overloaded null check guards against the object being destroyed during the wait.
        if(this != null)
            Destroy(this.gameObject);
    }

    void OnDisable()
    {
        if(this != null)
            Destroy(this.gameObject);
    }
}
