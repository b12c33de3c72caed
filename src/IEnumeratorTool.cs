/*
 * Singleton exposing a get-only WaitForSeconds property named waitForOneSecond.
 */
using UnityEngine;

public class IEnumeratorTool : Singleton<IEnumeratorTool>
{
    public WaitForSeconds waitForOneSecond
    {
        get;
    }
}
