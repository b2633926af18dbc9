// Stand-in for UnityEngine.Object: name, instance id, fake null after Destroy, Instantiate (hierarchy clone), Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        int _id = ++s_nextId;
        string _name = "";
        internal bool destroyed, dormant;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return _id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (!IsNull(g)) g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Live<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live<T>().ToArray(); }

        public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, Tuple.Create(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, Tuple.Create(position, rotation)); }

        static Object Clone(Object original, Transform parent, bool stays, Tuple<Vector3, Quaternion> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null)
            {
                // An object that is neither a GameObject nor a Component is copied with
                // MemberwiseClone, so reference-type fields such as lists stay shared with the
                // original. Unity copies serialized data into new instances.
                Object copy = (Object)original.MemberwiseClone();
                copy._id = ++s_nextId; copy.dormant = Engine.prefabDepth > 0; copy.name = original.name + "(Clone)";
                return copy;
            }
            Engine.Hold();
            try
            {
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                var pairs = new List<KeyValuePair<Component, Component>>();
                GameObject root = Cloner.CloneTree(src, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (var p in pairs) Cloner.CopyComponent(p.Key, p.Value, map);
                Transform t = root.transform;
                if (parent != null) t.SetParent(parent, stays);
                if (place != null) { t.position = place.Item1; t.rotation = place.Item2; }
                Engine.ActiveChanged(root, false);
                return map[original];
            }
            finally { Engine.Release(); }
        }
    }
}
