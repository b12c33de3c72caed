/*
 * Destroys its own game object two seconds after Play is called, or at once if the component is
 * disabled first.
 */
using System.Collections;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using SeltaVex;
using UnityEngine;

public class LightningFullHandler : BMRecycler
{
    public void DoDataExchange() { }

    public void Play()
    {
        StartCoroutine(StartAnimation());
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(2.0f);

        Debugger.Assert(this != null, "LightningFullHandler  == null");
        // Unity compares a destroyed object as equal to null, so this check skips Destroy on an
        // object that is already gone.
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
