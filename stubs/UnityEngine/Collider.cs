// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider: shapes whose world bounds come from the transform.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        // World shape: a box (centre, half extents) or, when radius >= 0, a sphere.
        internal virtual void WorldShape(out Vector3 c, out Vector3 ext, out float radius) { c = transform.position; ext = Vector3.zero; radius = 0f; }
        internal static Vector3 LossyScale(Transform t) { Vector3 s = t.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        // An oriented box given in local units, turned into a world axis-aligned box.
        internal void Box(Vector3 center, Vector3 size, out Vector3 c, out Vector3 ext)
        {
            Transform t = transform; Vector3 s = LossyScale(t); Quaternion q = t.rotation;
            c = t.position + q * Vector3.Scale(center, s);
            Vector3 e = Vector3.Scale(size, s) * 0.5f, ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
            ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override void WorldShape(out Vector3 c, out Vector3 ext, out float radius) { Box(center, size, out c, out ext); radius = -1f; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override void WorldShape(out Vector3 c, out Vector3 ext, out float r)
        {
            Vector3 s = LossyScale(transform);
            c = transform.position + transform.rotation * Vector3.Scale(center, s);
            r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); ext = new Vector3(r, r, r);
        }
    }
}
