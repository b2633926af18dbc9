// Stand-in for UnityEngine.Events: UnityAction, UnityEventBase and UnityEvent with runtime listeners (not copied by Instantiate, as in Unity).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public abstract class UnityEventBase
    {
        [System.NonSerialized] List<UnityAction> _calls;
        internal List<UnityAction> Calls { get { return _calls ?? (_calls = new List<UnityAction>()); } }
        public void RemoveAllListeners() { Calls.Clear(); }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Calls.Add(call); }
        public void RemoveListener(UnityAction call) { Calls.Remove(call); }
        public void Invoke() { foreach (var call in Calls.ToArray()) call(); }
    }
}
