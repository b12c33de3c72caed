/*
 * Restarts a pooled drop effect and returns the object to the pool one second later.
 */
using PriveLio;
using UnityEngine;

public class DropAnimationHandler : BMRecycler
{
    public GameObject drop;
    
    public void StartAnimation()
    {
        drop.SetActive(false);
        drop.SetActive(true);
        // Cancelling first stops repeated starts from returning the object early.
        CancelInvoke("Destroy");
        Invoke("Destroy", 1f);
    }

    void Destroy()
    {
        BMPool.Abandon(gameObject);
    }
}
