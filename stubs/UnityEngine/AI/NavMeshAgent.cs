// Stand-in for Unity's NavMeshAgent, written from how src/ calls it: no nav mesh; each frame the
// agent moves straight toward its destination at its speed, unless a script has just set its
// velocity.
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
        Vector3 vel;
        bool held;
        /// <summary>Set from outside (the scripts set zero to stop an agent), it is the agent's
        /// velocity until its next move: zero holds it where it stands for that frame.</summary>
        public Vector3 velocity
        {
            get => vel;
            set { vel = value; held = true; }
        }

        public Vector3 destination
        {
            get => dest;
            set { dest = value; hasPath = true; stopped = false; }
        }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public float remainingDistance => hasPath ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0f;
        public void Stop() => stopped = true;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        // Moved by the player loop once a frame, like a script.
        void Update()
        {
            if (held)
            {
                held = false;
                transform.position += vel * Time.deltaTime;
                return;
            }
            if (!hasPath || stopped || remainingDistance <= stoppingDistance)
            {
                vel = Vector3.zero;
                return;
            }
            Vector3 here = transform.position;
            Vector3 target = new Vector3(dest.x, here.y, dest.z);
            Vector3 next = Vector3.MoveTowards(here, target, speed * Time.deltaTime);
            vel = Time.deltaTime > 0f ? (next - here) / Time.deltaTime : Vector3.zero;
            transform.position = next;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour { }
}
