// Stand-in for Unity's NavMeshAgent, written from how src/ calls it: no nav mesh; each frame the
// agent moves straight toward its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3 dest;
        bool hasPath, stopped;
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool updateRotation = true;
        public bool autoBraking = true;
        public Vector3 velocity { get; set; }

        public Vector3 destination
        {
            get => dest;
            set { dest = value; hasPath = true; stopped = false; }
        }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public bool isStopped { get => stopped; set => stopped = value; }
        public bool hasPathValue => hasPath;
        public float remainingDistance => hasPath ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0f;
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 p) { transform.position = p; return true; }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        // Moved by the player loop once a frame, like a script.
        void Update()
        {
            if (!hasPath || stopped || remainingDistance <= stoppingDistance)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 here = transform.position;
            Vector3 target = new Vector3(dest.x, here.y, dest.z);
            Vector3 next = Vector3.MoveTowards(here, target, speed * Time.deltaTime);
            velocity = Time.deltaTime > 0f ? (next - here) / Time.deltaTime : Vector3.zero;
            transform.position = next;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour { }
}
