using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Runs work later on the main thread from code that has no MonoBehaviour of its own: coroutines, frame and time
// delays, and actions posted from other threads. Its host object lives across scene loads.
public static class TaskManager
{
    class Runner : MonoBehaviour
    {
        void Update()
        {
            Action[] due;
            lock (mainThreadQueue)
            {
                due = mainThreadQueue.ToArray();
                mainThreadQueue.Clear();
            }
            foreach (Action action in due)
                action();
        }
    }

    static readonly List<Action> mainThreadQueue = new List<Action>();
    static Runner runner;

    static Runner Host
    {
        get
        {
            if (runner == null)
            {
                var go = new GameObject("TaskManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            return runner;
        }
    }

    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        return Host.StartCoroutine(routine);
    }

    public static void DoNextFrame(Action action, int frames = 1)
    {
        StartCoroutine(CoAfterFrames(action, frames));
    }

    public static void DoSecondsAfter(Action action, float seconds)
    {
        StartCoroutine(CoAfterSeconds(action, seconds));
    }

    // Runs the action in the next Update on the main thread, whatever thread asks.
    public static void ExecuteOnMainThread(Action action)
    {
        lock (mainThreadQueue)
            mainThreadQueue.Add(action);
        _ = Host;
    }

    static IEnumerator CoAfterFrames(Action action, int frames)
    {
        for (int i = 0; i < frames; i++)
            yield return null;
        action();
    }

    static IEnumerator CoAfterSeconds(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
