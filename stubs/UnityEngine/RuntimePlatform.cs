// Stand-in for the Unity engine: UnityEngine.RuntimePlatform.
namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer, tvOS }
}
