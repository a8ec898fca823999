// Stand-in for the Unity engine: UnityEngine.GUIStyle.
namespace UnityEngine
{
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
}
