// Stand-in for the Unity engine's navigation agent (namespace UnityEngine.AI): no navmesh, the
// agent walks straight to its destination at its speed, moved by the frame loop.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        Vector3? target;
        public float speed = 3.5f;
        public float stoppingDistance;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        internal void Move(float deltaTime)
        {
            var from = transform.position;
            var to = destination;
            float left = remainingDistance, stride = speed * deltaTime;
            transform.position = left <= stride ? to
                : new Vector3(from.x + (to.x - from.x) * stride / left, from.y + (to.y - from.y) * stride / left, from.z + (to.z - from.z) * stride / left);
        }
    }
}
