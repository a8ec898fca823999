// Stand-in for the Unity engine: UnityEngine.AI.NavMeshAgent; moves its object straight toward
// the destination at its speed, on an open field.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float radius = 0.5f;
        public int avoidancePriority = 50;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 value)
        {
            target = new Vector3(value.x, transform.position.y, value.z);
            hasDestination = true;
            return true;
        }

        internal void Step(float deltaTime)
        {
            if (hasDestination) transform.position = Vector3.MoveTowards(transform.position, target, speed * deltaTime);
        }
    }
}
