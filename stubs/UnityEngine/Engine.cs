// Stand-in for Unity's player loop (stand-in only API): Engine.Frame/Run, messages by reflection, coroutines, Invoke, destroys, Prefab.Create.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static int prefabDepth;
        internal static string pendingScene;
        internal static event Action AfterUpdate;
        static int holding;
        static List<Component> pending = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        class InvokeEntry { public MonoBehaviour owner; public string method; public float due, rate; public bool dead; }

        /// <summary>Runs frames of 1/60 s for that much game time.</summary>
        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds * 60f); i > 0; i--) Frame(1f / 60f); }

        /// <summary>Runs one frame.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && !c.started && Running(c) && !Dying(c)) { c.started = true; Send(c, "Start"); }
            // Physics steps once per frame here and no FixedUpdate message is sent; Unity runs
            // physics and FixedUpdate on a fixed timestep, zero or more times a frame.
            try { Physics.Step(); } catch (Exception e) { Debug.LogException(e); }
            foreach (Component c in LiveComponents()) if (Running(c)) try { c.EngineUpdate(); } catch (Exception e) { Debug.LogException(e); }
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.started && Running(c)) Send(c, "Update");
            RunCoroutines();
            RunInvokes();
            if (AfterUpdate != null) try { AfterUpdate(); } catch (Exception e) { Debug.LogException(e); }
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.started && Running(c)) Send(c, "LateUpdate");
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; SceneManagement.SceneManager.Load(s); }
            for (int guard = 0; guard < 20; guard++)
            {
                var due = destroys.Where(d => d.Value <= Time.time).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        /// <summary>Stand-in only: sends a message (e.g. OnApplicationPause, true) to every running MonoBehaviour.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && Running(c)) Send(c, message, args);
        }

        static bool Running(Component c)
        {
            return !c.destroyed && c.awoken && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
        }
        // As in Unity, a component destroyed before its first frame (itself or an object above it) gets no Start.
        static bool Dying(Component c)
        {
            return destroys.Any(d => d.Value <= Time.time && (ReferenceEquals(d.Key, c) || (d.Key is GameObject && c.transform.IsChildOf(((GameObject)d.Key).transform))));
        }
        static Component[] LiveComponents() { comps.RemoveAll(c => c.destroyed); return comps.ToArray(); }
        internal static IEnumerable<GameObject> LiveObjects() { objects.RemoveAll(g => g.destroyed); return objects.ToArray(); }
        internal static IEnumerable<T> Live<T>() where T : Object
        {
            foreach (GameObject g in LiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T) yield return (T)(Object)g;
                foreach (Component c in g.comps.ToArray()) if (c is T && !c.destroyed) yield return (T)(Object)c;
            }
        }
        internal static List<GameObject> Tree(GameObject g) { var l = new List<GameObject>(); Walk(g.transform, l); return l; }
        static void Walk(Transform t, List<GameObject> l) { l.Add(t.go); foreach (Transform c in t.children) Walk(c, l); }

        // ---- messages ----
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            var key = Tuple.Create(type, name, argc);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && !x.IsAbstract && !x.ContainsGenericParameters && (x.GetParameters().Length == argc || x.GetParameters().Length == 0))
                     .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }
        internal static bool Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                // Any message that returns an IEnumerator starts a coroutine here; Unity accepts
                // this for Start and event messages but reports an error for Awake, Update and
                // LateUpdate.
                if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        // ---- life cycle ----
        internal static void Hold() { holding++; }
        internal static void Release()
        {
            if (--holding > 0) return;
            List<Component> list = pending; pending = new List<Component>();
            // As a scene or prefab is deserialized whole before any Awake, every blank is filled first.
            foreach (Component c in list) if (c is MonoBehaviour && !c.awoken && !c.destroyed && !c.dormant) Cloner.FillPlaceholders(c);
            foreach (Component c in list) Activate(c);
        }
        internal static void Activate(Component c)
        {
            if (c.destroyed || c.dormant) return;
            if (holding > 0) { pending.Add(c); return; }
            if (!c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) { Cloner.FillPlaceholders(c); Send(c, "Awake"); }
            }
            if (!c.isOn && !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
            {
                c.isOn = true;
                if (c is MonoBehaviour) Send(c, "OnEnable");
            }
        }
        static void Deactivate(Component c)
        {
            if (!c.isOn) return;
            c.isOn = false;
            if (c is MonoBehaviour) Send(c, "OnDisable");
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.dormant || b.go == null) return;
            if (b.enabled) { if (b.awoken || holding > 0) Activate(b); }
            else Deactivate(b);
        }
        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (g.dormant || g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (was == now) return;
            List<GameObject> tree = Tree(g);
            foreach (GameObject x in tree)
                foreach (Component c in x.comps.ToArray())
                    if (now) Activate(c);
                    else { Deactivate(c); if (c is MonoBehaviour) StopCoroutines(co => co.owner == c); }
        }

        internal static void QueueDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, t))); }
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o.dormant) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            GameObject g = o as GameObject;
            if (g != null)
            {
                List<GameObject> tree = Tree(g);
                foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) Deactivate(c);
                foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                foreach (GameObject x in tree) { x.destroyed = true; foreach (Component c in x.comps) c.destroyed = true; }
                if (g.transform.par != null) g.transform.par.children.Remove(g.transform);
                return;
            }
            Component comp = o as Component;
            if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
            if (comp != null && comp.go != null)
            {
                Deactivate(comp);
                if (comp.awoken && comp is MonoBehaviour) Send(comp, "OnDestroy");
                comp.go.comps.Remove(comp);
            }
            o.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which) { foreach (Coroutine co in coroutines) if (which(co)) co.done = true; }
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitFor = y as Coroutine;
                co.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : -1f;
                co.frame = Time.frameCount;
                break;
            }
        }
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.frame >= Time.frameCount || (co.waitFor != null && !co.waitFor.done) || (co.until >= 0f && Time.time < co.until)) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry i in invokes) if (i.owner == owner && (method == null || i.method == method)) i.dead = true;
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => !i.dead && i.owner == owner && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
                for (int guard = 0; !i.dead && guard < 100; guard++)
                {
                    if (i.owner == null) { i.dead = true; break; }
                    if (i.due > Time.time) break;
                    if (i.rate > 0f) i.due += i.rate; else i.dead = true;
                    if (!Send(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                }
            invokes.RemoveAll(i => i.dead);
        }
    }

    /// <summary>Stand-in only: dormant templates (prefabs) that Instantiate copies into live objects.</summary>
    public static class Prefab
    {
        public static GameObject Create(string name, Action<GameObject> build)
        {
            Engine.prefabDepth++;
            try { var g = new GameObject(name); if (build != null) build(g); return g; }
            finally { Engine.prefabDepth--; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only the name is kept here; Unity's Scene also reports buildIndex, path and isLoaded.
    /// </summary>
    public struct Scene
    {
        readonly string _name;
        internal Scene(string name) { _name = name; }
        public string name { get { return _name; } }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";

        /// <summary>Stand-in only: the builder that creates the named scene's objects.</summary>
        public static void RegisterScene(string name, Action build) { builders[name] = build; }
        public static Scene GetActiveScene() { return new Scene(active); }
        /// As in Unity, the scene loads at the end of the frame (the next one when called between frames).
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        internal static void Load(string name)
        {
            Action build;
            if (!builders.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject g in Engine.LiveObjects()) if (!g.destroyed && g.transform.par == null && !g.keep) Engine.DestroyNow(g);
            active = name;
            Engine.Hold();
            try { build(); }
            finally { Engine.Release(); }
        }
    }
}
