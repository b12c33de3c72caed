/*
 * A short-lived effect object: Play starts a coroutine that destroys its GameObject after two
 * seconds, and disabling it destroys the GameObject at once.
 */
using System.Collections;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

public class CopyCrackerHandler : BMRecycler
{
    public void DoDataExchange()
    {
        return;
    }

    public void Play()
    {
        StartCoroutine(StartAnimation());
    }

    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(2f);
        Debugger.Assert(this != null, "CopyCrackerHandler  == null");
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    private void OnDisable()
    {
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
