// Stand-in for the Unity engine: UnityEngine.TextAnchor.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft }
}
