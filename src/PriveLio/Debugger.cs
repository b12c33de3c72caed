using UnityEngine;

namespace PriveLio.Diagnostics
{
    // The kit's log: everything goes through UnityEngine.Debug, and a failed assert is logged, never thrown.
    public static class Debugger
    {
        public static void Log(object message) { Debug.Log(message); }

        public static void LogWarning(object message) { Debug.LogWarning(message); }

        public static void LogError(object message) { Debug.LogError(message); }

        public static void Assert(bool condition, string message = "Assertion failed")
        {
            if (!condition)
                Debug.Assert(false, message);
        }
    }
}
