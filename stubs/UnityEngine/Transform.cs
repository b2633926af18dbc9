// Stand-in for UnityEngine.Transform and RectTransform: local TRS, world values derived from the parent chain, children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position { get { return par == null ? lp : par.TransformPoint(lp); } set { lp = par == null ? value : par.InverseTransformPoint(value); } }
        public Quaternion rotation { get { return par == null ? lr : par.rotation * lr; } set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; } }
        /// <summary>
        /// Scales multiply component by component, ignoring rotation; Unity derives lossyScale from
        /// the full world matrix, so a rotated parent with non-uniform scale gives other values
        /// there.
        /// </summary>
        public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Enumerates a copy of the child list, so children reparented or removed during a foreach
        /// are still all visited, whereas Unity reads children by index live and can skip some.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/')) { t = t.children.Find(c => c.name == part); if (t == null) return null; }
            return t;
        }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (ReferenceEquals(t, p)) return true; return false; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            if (ReferenceEquals(p, par)) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: a transform cannot be parented to its own child."); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            if (par != null) par.children.Remove(this);
            par = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { rotation = wr; position = wp; ls = p == null ? ws : Div(ws, p.lossyScale); }
            Engine.ActiveChanged(go, was);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        /// <summary>
        /// A root transform always reports index 0 and SetSiblingIndex ignores it, while Unity
        /// orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() { return par == null ? 0 : par.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (par == null) return;
            par.children.Remove(this);
            par.children.Insert(System.Math.Max(0, System.Math.Min(index, par.children.Count)), this);
        }

        public Vector3 TransformPoint(Vector3 p) { Vector3 v = lp + lr * Vector3.Scale(ls, p); return par == null ? v : par.TransformPoint(v); }
        public Vector3 InverseTransformPoint(Vector3 p) { Vector3 v = par == null ? p : par.InverseTransformPoint(p); return Div(Quaternion.Inverse(lr) * (v - lp), ls); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp); }

        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z); }
    }

    // anchoredPosition is localPosition measured from the anchor point in the parent's rect; rect size is sizeDelta plus the anchor span.
    public sealed class RectTransform : Transform
    {
        internal Vector2 amin = new Vector2(0.5f, 0.5f), amax = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f), piv = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return amin; } set { amin = value; } }
        public Vector2 anchorMax { get { return amax; } set { amax = value; } }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        public Vector2 anchoredPosition
        {
            get { Vector2 r = AnchorRef(); return new Vector2(lp.x - r.x, lp.y - r.y); }
            set { Vector2 r = AnchorRef(); lp = new Vector3(value.x + r.x, value.y + r.y, lp.z); }
        }
        public Rect rect { get { Vector2 s = Size(); return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y); } }
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            float x0 = r.x, y0 = r.y, x1 = r.x + r.width, y1 = r.y + r.height;
            fourCornersArray[0] = TransformPoint(new Vector3(x0, y0, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(x0, y1, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(x1, y1, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(x1, y0, 0f));
        }

        Vector2 Size()
        {
            RectTransform pr = par as RectTransform;
            Vector2 ps = pr == null ? Vector2.zero : pr.Size();
            return new Vector2(size.x + ps.x * (amax.x - amin.x), size.y + ps.y * (amax.y - amin.y));
        }
        Vector2 AnchorRef()
        {
            RectTransform pr = par as RectTransform;
            if (pr == null) return Vector2.zero;
            Rect r = pr.rect;
            return new Vector2(r.x + r.width * (amin.x + (amax.x - amin.x) * piv.x), r.y + r.height * (amin.y + (amax.y - amin.y) * piv.y));
        }
    }
}
