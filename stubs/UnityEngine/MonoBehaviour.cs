// Stand-in for the Unity engine: UnityEngine.MonoBehaviour; its messages are sent by Engine.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }
}
