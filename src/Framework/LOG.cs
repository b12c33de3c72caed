/*
 * Routes Unity log messages to a text file while registered; RegLogHander switches this on and
 * off.
 */
using System;
using System.IO;
using UnityEngine;

// Debug builds: appends every log line (errors with their stack) to persistentDataPath/log.txt.
public static class LOG
{
    static string logPath;

    public static void RegLogHander(bool register)
    {
        // Removing first means that calling it with true again never writes a line twice.
        Application.logMessageReceived -= OnLog;
        if (!register) return;
        // The path is set before subscribing, so OnLog always has one.
        logPath = Path.Combine(Application.persistentDataPath, "log.txt");
        Application.logMessageReceived += OnLog;
    }

    static void OnLog(string condition, string stackTrace, LogType type)
    {
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}\n", DateTime.Now, type, condition);
        // Warnings and plain logs get no stack.
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) line += stackTrace + "\n";
        File.AppendAllText(logPath, line);
    }
}
