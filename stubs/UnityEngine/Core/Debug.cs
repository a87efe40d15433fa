// Stand-in for UnityEngine.Debug (engine not available here): writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Stand-in's own switch: false silences Log (warnings and errors still go to stderr).</summary>
        public static bool StandInVerbose = true;
        public static void Log(object message) { if (StandInVerbose) Console.WriteLine(message); }
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }
}
