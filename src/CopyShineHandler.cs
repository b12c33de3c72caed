/*
 * An effect component with no behaviour beyond its BMRecycler base and an empty DoDataExchange.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;

public class CopyShineHandler : BMRecycler
{
    public void DoDataExchange()
    {
        return;
    }
}
