/*
 * Plays a crash effect that removes itself: Play starts a two-second timer that destroys the game
 * object, and disabling the object earlier destroys it at once.
 */
using System.Collections;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;


public class LadybugBubbleCrashHandler : BMRecycler
{
    public void DoDataExchange()
    {
    }

    public void Play()
    {
        StartCoroutine(StartAnimation());
    }
    
    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(2f);
        Debugger.Assert(this != null, "LadybugBubbleCrashHandler  == null");
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    //어쩔수 없이 사용함.
    private void OnDisable()
    {
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
