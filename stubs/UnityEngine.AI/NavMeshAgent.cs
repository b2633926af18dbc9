// Stand-in for UnityEngine.AI.NavMeshAgent: walks straight toward its destination on the flat (x, z), keeping its height.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        [System.NonSerialized] bool path;
        [System.NonSerialized] Vector3 target, vel;
        public bool hasPath { get { return path; } }
        public Vector3 velocity { get { return vel; } set { vel = value; } }
        // Distance left on the flat; 0 with no path.
        public float remainingDistance { get { return path ? Flat(target - transform.position).magnitude : 0f; } }
        /// <summary>
        /// Any destination is accepted at once and gives true; the real agent computes a path over
        /// the mesh and can fail.
        /// </summary>
        public bool SetDestination(Vector3 target) { this.target = target; path = true; return true; }
        public void ResetPath() { path = false; vel = Vector3.zero; }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        internal override void EngineUpdate()
        {
            vel = Vector3.zero;
            if (!path || isStopped) return;
            Vector3 pos = transform.position, d = Flat(target - pos);
            float dist = d.magnitude;
            if (dist < 0.001f) { path = false; return; }   // arrived: the path ends
            if (dist <= stoppingDistance) return;            // close enough: stands, keeping its path
            float step = Mathf.Min(speed * Time.deltaTime, dist);
            if (step <= 0f) return;
            Vector3 dir = d / dist;
            transform.position = pos + dir * step;
            if (Time.deltaTime > 0f) vel = dir * (step / Time.deltaTime);
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public static int pathfindingIterationsPerFrame { get; set; } = 100;
        // No mesh is modelled: every point is on it.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        { hit = new NavMeshHit { position = sourcePosition, hit = true }; return true; }
        /// <summary>
        /// Project-defined area names give -1 here, unlike Unity, which returns their index.
        /// </summary>
        public static int GetAreaFromName(string areaName)
        { return areaName == "Walkable" ? 0 : areaName == "Not Walkable" ? 1 : areaName == "Jump" ? 2 : -1; }
    }
}
