// Part of the engine stand-in (UnityEngine.AI): NavMeshAgent that moves straight to its destination
// and keeps its path after arriving, until it is warped.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;

        public Vector3 destination { get; private set; }

        public bool hasPath { get; private set; }

        // Paths are made at once here, so none is ever pending.
        public bool pathPending => false;

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool Warp(Vector3 position)
        {
            transform.position = position;
            hasPath = false;
            return true;
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (hasPath)
            {
                var way = destination - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
            }
        }
    }
}
