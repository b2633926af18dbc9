// Stand-in for UnityEngine.Physics, Ray, RaycastHit, LayerMask: rays against collider bounds, and the trigger messages of each frame.
using System.Collections.Generic;
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) : this() { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        // The project's own layers are not known here: each new name gets the next free layer.
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            // Unity returns -1 for a name that no layer has been given. Here an unknown name is
            // added to the list, and -1 comes back only for null or once the list holds 32 names.
            if (i < 0 && !string.IsNullOrEmpty(name) && names.Count < 32) { names.Add(name); i = names.Count - 1; }
            return i;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized; if (d == Vector3.zero) return false;
            float best = maxDistance; bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 cen, ext; float r, t; Vector3 n;
                c.WorldShape(out cen, out ext, out r);
                if (!(r >= 0f ? RaySphere(origin, d, cen, r, out t, out n) : RayBox(origin, d, cen, ext, out t, out n)) || t > best) continue;
                best = t; found = true;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t };
            }
            return found;
        }

        // A ray starting inside a shape does not hit it, as in Unity.
        static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t, out Vector3 n)
        {
            Vector3 oc = o - c; float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            t = -b - Mathf.Sqrt(Mathf.Max(disc, 0f)); n = Vector3.zero;
            if (q <= 0f || disc < 0f || t < 0f) return false;
            n = (o + d * t - c).normalized; return true;
        }
        /// <summary>
        /// The box is taken as aligned with the world axes, with half-extents e about centre c, so
        /// a rotated collider is tested as if unrotated. Unity's BoxCollider turns with its
        /// transform.
        /// </summary>
        static bool RayBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e, out float t, out Vector3 n)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 0;
            float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z }, dd = { d.x, d.y, d.z }, ee = { e.x, e.y, e.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dd[i]) < 1E-9f) { if (Mathf.Abs(oo[i]) > ee[i]) { t = 0f; n = Vector3.zero; return false; } continue; }
                float t1 = (-ee[i] - oo[i]) / dd[i], t2 = (ee[i] - oo[i]) / dd[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
            }
            t = tmin; float[] nn = new float[3]; nn[axis] = dd[axis] > 0f ? -1f : 1f; n = new Vector3(nn[0], nn[1], nn[2]);
            return tmin <= tmax && tmin >= 0f;
        }

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) list.Add(c);
            return list;
        }

        // A solid (non-trigger) collider outside the mover's own hierarchy that its shape meets.
        internal static bool Blocked(Collider mover)
        {
            foreach (Collider c in Live()) if (!c.isTrigger && c.transform.root != mover.transform.root && Overlap(mover, c)) return true;
            return false;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca, ea, cb, eb; float ra, rb;
            a.WorldShape(out ca, out ea, out ra); b.WorldShape(out cb, out eb, out rb);
            if (ra >= 0f && rb >= 0f) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (ra >= 0f || rb >= 0f)
            {   // sphere against box: nearest point of the box to the sphere's centre
                Vector3 sc = ra >= 0f ? ca : cb, bc = ra >= 0f ? cb : ca, be = ra >= 0f ? eb : ea; float r = ra >= 0f ? ra : rb;
                Vector3 p = new Vector3(Mathf.Clamp(sc.x, bc.x - be.x, bc.x + be.x), Mathf.Clamp(sc.y, bc.y - be.y, bc.y + be.y), Mathf.Clamp(sc.z, bc.z - be.z, bc.z + be.z));
                return (p - sc).sqrMagnitude <= r * r;
            }
            return Mathf.Abs(ca.x - cb.x) <= ea.x + eb.x && Mathf.Abs(ca.y - cb.y) <= ea.y + eb.y && Mathf.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        // A pair of colliders compared by reference, the first one the one found first.
        struct Pair : System.IEquatable<Pair>
        {
            public Collider a, b;
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b); }
        }
        static List<Pair> touching = new List<Pair>();

        // Called once a frame by the engine loop: OnTriggerEnter / Stay / Exit for pairs where at least one is a trigger.
        internal static void Step()
        {
            List<Collider> live = Live();
            HashSet<Pair> old = new HashSet<Pair>(touching), seen = new HashSet<Pair>();
            List<Pair> now = new List<Pair>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // A pair needs only one trigger and an overlap to get messages, with no
                    // Rigidbody on either side. In Unity, trigger messages need a Rigidbody on at
                    // least one of the two objects.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    Pair p = new Pair { a = a, b = b }, q = new Pair { a = b, b = a };
                    p = old.Contains(q) ? q : p; now.Add(p); seen.Add(p);
                }
            List<Pair> gone = touching.FindAll(p => !seen.Contains(p));
            touching = now;
            foreach (Pair p in now) Send(p, old.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (Pair p in gone) Send(p, "OnTriggerExit");
        }

        // Each side still alive hears of the other, even when the other has just gone away.
        static void Send(Pair p, string message)
        {
            if (p.a != null && p.a.gameObject != null) p.a.gameObject.Broadcast(message, p.b);
            if (p.b != null && p.b.gameObject != null) p.b.gameObject.Broadcast(message, p.a);
        }
    }
}
