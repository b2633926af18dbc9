// Stand-in for Unity's serialization rules: which fields Instantiate copies, and blank placeholders for unset engine references.
#pragma warning disable SYSLIB0050 // NonSerialized/Serializable flags are exactly what Unity reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static readonly Assembly Stubs = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Unity's rule for a game field: public or [SerializeField], not [NonSerialized], not readonly.
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }
        // Unity's rule for a serializable field type (no nested collections, no dictionaries, no BCL classes).
        internal static bool SerializableType(Type t, bool inner = false)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == Stubs) return true;
            if (t.IsArray) return !inner && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !inner && SerializableType(t.GetGenericArguments()[0], true);
            return !t.IsAbstract && !t.IsGenericType && t.Assembly != typeof(object).Assembly && (t.Attributes & TypeAttributes.Serializable) != 0;
        }
        // Stand-in types keep every field not [NonSerialized]; game types follow Unity's rule.
        static bool Copied(FieldInfo f)
        {
            return f.DeclaringType.Assembly == Stubs ? !f.IsNotSerialized : IsSerialized(f) && SerializableType(f.FieldType);
        }
        static bool Core(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);
        }

        internal static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(s.name, s.transform is RectTransform);
            g.tag = s.tag; g.layer = s.layer; g.active = s.active;
            map[s] = g;
            for (int i = 0; i < s.comps.Count; i++)
            {
                Component c = s.comps[i], n = i == 0 ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (i > 0) g.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform ch in s.transform.children)
            {
                GameObject cg = CloneTree(ch.go, map, pairs);
                cg.transform.par = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        internal static void CopyComponent(Component s, Component d, Dictionary<Object, Object> map)
        {
            Transform st = s as Transform, dt = d as Transform;
            if (st != null) { dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls; }
            RectTransform sr = s as RectTransform, dr = d as RectTransform;
            if (sr != null) { dr.amin = sr.amin; dr.amax = sr.amax; dr.size = sr.size; dr.piv = sr.piv; }
            if (s is Behaviour) ((Behaviour)d).enabled = ((Behaviour)s).enabled;
            CopyFields(s, d, map, 0);
        }

        static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = s.GetType(); t != null && !Core(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Copied(f)) f.SetValue(d, CopyValue(f.GetValue(s), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || depth > 10) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IDictionary)
            {
                var r = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) r[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
                return r;
            }
            if (v is IList && t.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.Assembly == typeof(object).Assembly) return v;
            object n = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly & ~BindingFlags.Static, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        // Just before Awake: null serialized engine references of a game component get blank stand-ins.
        internal static void FillPlaceholders(Component c)
        {
            // Unity leaves an unassigned serialized reference null, so code that would meet a null
            // there instead gets, in this stub, a new child GameObject, a component on one, or a
            // blank asset.
            for (Type t = c.GetType(); t != null && t.Assembly != Stubs; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    object v = et != null ? (IsEngine(et) ? (ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft)) : null) : IsEngine(ft) ? Blank(c, ft, f.Name) : null;
                    if (v != null) f.SetValue(c, v);
                }
        }
        static bool IsEngine(Type t) { return typeof(Object).IsAssignableFrom(t) && t.Assembly == Stubs; }
        static object Blank(Component owner, Type t, string name)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
                var g = new GameObject(name, t == typeof(RectTransform) || owner.transform is RectTransform);
                g.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return g;
                return typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
            }
            if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }
    }
}
