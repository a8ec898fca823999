// Stand-in for the Unity engine: UnityEngine.GUIStyleState.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }
}
