// Stand-in for the Unity engine: UnityEngine.GUI; the labels of the frame are kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }
}
