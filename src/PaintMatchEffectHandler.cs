/*
 * Effect object that removes itself two seconds after StartAnimation is called, or immediately
 * when it is disabled.
 */
using UnityEngine;


public class PaintMatchEffectHandler : BMRecycler
{
  public void DoDataExchange()
  {

  }

  public void StartAnimation()
  {
    Invoke("Destroy", 2.0f);
  }

  void Destroy()
  {
    Destroy(this.gameObject);
  }

  void OnDisable()
  {
    if (this != null)
      Destroy(this.gameObject); 
  }
}
