// Stand-in for the Unity engine: UnityEngine.Debug; logs go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Break() { Console.WriteLine("Debug.Break: play paused"); }
    }
}
