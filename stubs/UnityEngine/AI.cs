// Stand-in for the Unity engine: NavMeshAgent (UnityEngine.AI). There is no nav mesh: an enabled,
// unstopped agent moves its object straight toward its destination at its speed each frame until it
// is within its stopping distance, and every path is complete at once.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 destination { get; private set; }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public bool pathPending { get { return false; } }

        public float remainingDistance
        {
            get { return hasDestination ? Vector3.Distance(transform.position, destination) : 0f; }
        }

        /// <summary>A disabled agent takes no destination.</summary>
        public bool SetDestination(Vector3 target)
        {
            if (!enabled) return false;
            destination = target;
            hasDestination = true;
            return true;
        }

        internal override void HostStep()
        {
            if (!enabled || isStopped || !hasDestination || remainingDistance < stoppingDistance) return;
            Vector3 toTarget = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toTarget.magnitude <= step ? destination : transform.position + toTarget.normalized * step;
        }
    }
}
