// Stand-in for the Unity engine (UnityEngine): Debug.Log* write to the console and raise Debug.Logged.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Raised with the formatted line for every Log/LogWarning/LogError (stand-in only).</summary>
        public static event Action<string> Logged;
        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            Console.Out.WriteLine(line);
            Logged?.Invoke(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
