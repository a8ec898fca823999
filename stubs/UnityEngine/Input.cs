// Stand-in for the Unity engine: UnityEngine.Input. The host presses keys and holds the axes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis name that was never set gives 0 here, while Unity throws for an axis not set
            // up.
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = Mathf.Clamp(value, -1f, 1f); }

        internal static void EndFrame() { down.Clear(); }

        internal static void Reset()
        {
            down.Clear();
            axes.Clear();
        }
    }
}
