// Stand-in for the Unity engine: UnityEngine.Collider, every collider a sphere.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual float Radius { get { return 0.5f; } }

        internal bool Overlaps(Collider other)
        {
            return Vector3.Distance(transform.position, other.transform.position) <= Radius + other.Radius;
        }
    }
}
