/*
 * Recyclable object holding a TrailRenderer; Clear erases the drawn trail.
 */
using UnityEngine;

public class TailParticleHandler : BMRecycler
{
    public TrailRenderer tr;
    public void Clear()
    {
        tr.Clear();
    }
}
