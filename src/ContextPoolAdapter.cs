/*
 * Static wrapper whose three methods forward load, save and reset calls unchanged to ContextPool.
 */
using UnityEngine;
using HappyBubble;

public static class ContextPoolAdapter
{
    public static void LoadAllContext()
    {
        ContextPool.LoadAllContext();
    }

    public static void SaveAllContext()
    {
        ContextPool.SaveAllContext();
    }

    public static void Reset()
    {
        ContextPool.Reset();
    }
}
