/*
 * A short-lived effect object that destroys its own GameObject 1.2 s after Play, or at once when
 * it is disabled.
 */
using System.Collections;
using UnityEngine;

public class IronCrashHandler : BMRecycler {

    public void DoDataExchange()
    {
       
    }

    public void Play()
    {
        StartCoroutine(StartAnimation());
    }
#region Animation
    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1.2f);

        // Guards against the object having been destroyed during the wait.
        PriveLio.Diagnostics.Debugger.Assert(this != null, "IronCrashHandler  == null");
        if(this != null)
            Destroy(gameObject);
    }
#endregion


    void OnDisable(){

        if(this != null)
            Destroy(gameObject);
    }
}
