// Stand-in for the Unity engine: UnityEngine.Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }
}
