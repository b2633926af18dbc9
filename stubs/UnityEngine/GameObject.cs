// Stand-in for UnityEngine.GameObject: name, tag, layer, active flag, component list, Find by name/tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, keep;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            dormant = Engine.prefabDepth > 0;
            if (!dormant) Engine.objects.Add(this);
            Attach(rect ? new RectTransform() : new Transform());
            Engine.Activate(transform);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)comps[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.par == null || transform.par.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        internal void Attach(Component c) { c.go = this; c.dormant = dormant; comps.Add(c); if (!dormant) Engine.comps.Add(c); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.type == typeof(RectTransform)) MakeRect();
                else if (r.type != null && GetComponent(r.type) == null) AddComponent(r.type);
            if (typeof(Transform).IsAssignableFrom(type)) { if (type == typeof(RectTransform)) MakeRect(); return transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Activate(c);
            return c;
        }

        // Swaps the plain Transform for a RectTransform, keeping place, parent and children.
        void MakeRect()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            var r = new RectTransform { go = this, dormant = dormant, awoken = old.awoken, isOn = old.isOn, lp = old.lp, lr = old.lr, ls = old.ls, par = old.par };
            if (old.par != null) old.par.children[old.par.children.IndexOf(old)] = r;
            r.children.AddRange(old.children);
            foreach (Transform ch in r.children) ch.par = r;
            comps[0] = r;
            int i = Engine.comps.IndexOf(old); if (i >= 0) Engine.comps[i] = r;
            old.destroyed = true;
        }

        public T GetComponent<T>() { foreach (Component c in comps) if (c is T) return (T)(object)c; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        IEnumerable<Component> Below(bool inactive) { return Engine.Tree(this).Where(g => inactive || g.activeInHierarchy).SelectMany(g => g.comps); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return Below(includeInactive).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Below(includeInactive).OfType<T>().ToArray(); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in Engine.LiveObjects())
                    if (g.transform.par == null && g.name == parts[0])
                    {
                        Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                        if (t != null && t.go.activeInHierarchy) return t.go;
                    }
                return null;
            }
            return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that no project setting defines gives null here, as does any tag that no active
        /// live object carries. Unity instead throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        // Stand-in only: sends a message (e.g. OnTriggerEnter) to every enabled MonoBehaviour of this object.
        internal void Broadcast(string method, params object[] args)
        {
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour && c.awoken && !c.destroyed && ((MonoBehaviour)c).enabled) Engine.Send(c, method, args);
        }
    }
}
