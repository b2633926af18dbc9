// Stand-in for UnityEngine.CharacterController: Move shifts the transform unless a solid collider stops it; no ground is modelled, so it cannot sink below the height it stood at when something else last placed it.
namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; } = true;
        public Vector3 velocity { get; private set; }
        [System.NonSerialized] bool hasFloor; [System.NonSerialized] float floorY; [System.NonSerialized] Vector3 last;
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (!hasFloor || p != last) { hasFloor = true; floorY = p.y; }
            Vector3 n = p + motion; CollisionFlags f = CollisionFlags.None;
            if (n.y <= floorY) { n.y = floorY; f = CollisionFlags.Below; }
            isGrounded = f == CollisionFlags.Below || n.y <= floorY + 0.001f;
            bool antes = Physics.Blocked(this);
            transform.position = n;
            if (!antes && Physics.Blocked(this)) { n = new Vector3(p.x, n.y, p.z); f |= CollisionFlags.Sides; }
            transform.position = last = n;
            float dt = Time.deltaTime; velocity = dt > 0f ? (n - p) / dt : Vector3.zero;
            return f;
        }
        internal override void WorldShape(out Vector3 c, out Vector3 ext, out float r)
        { Box(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f), out c, out ext); r = -1f; }
    }
}
