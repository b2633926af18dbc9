// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour (Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, isOn, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        // Stand-in only: per-frame work of engine components (NavMeshAgent, Animator...), run by Engine.Frame.
        internal virtual void EngineUpdate() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this); } }
        public bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        /// <summary>
        /// Finds only a parameterless method here; Unity also has an overload passing one argument
        /// to the coroutine method.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.Method(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(co => co.owner == this && co.root == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(co => co.owner == this && co.method == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(co => co.owner == this); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int frame;           // frame of the last yield: resumes on a later frame
        internal float until = -1f;   // WaitForSeconds end, scaled time
        internal Coroutine waitFor;
        internal Coroutine() { }
    }
}
