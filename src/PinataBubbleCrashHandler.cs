/*
 * Crash effect object that destroys itself two seconds after Play starts its coroutine. Disabling
 * it destroys it at once.
 */
using UnityEngine;
using System.Collections;


public class PinataBubbleCrashHandler : BMRecycler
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
    yield return new UnityEngine.WaitForSeconds(2);

    PriveLio.Diagnostics.Debugger.Assert(this != null, "PinataBubbleCrashHandler  == null");

    // Checked again because the object may already have been destroyed during the two-second wait.
    if (this != null)
      Destroy(this.gameObject);
  }

  void OnDisable()
  {
    if (this != null)
      Destroy(this.gameObject);
  }
}
