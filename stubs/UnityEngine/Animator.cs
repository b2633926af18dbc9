// Stand-in for UnityEngine.Animator (+AnimatorStateInfo, AnimatorClipInfo, AnimationClip): keeps parameters; a trigger enters the state of that name for one 1 s clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Stand-in only: the state the animator rests in, and returns to when a triggered state's clip ends.
        public string entryState = "Grounded";
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Always zero here; Unity gives the root-motion position change of the last evaluated
        /// frame.
        /// </summary>
        public Vector3 deltaPosition { get { return Vector3.zero; } }

        [System.NonSerialized] Dictionary<string, object> _params;
        [System.NonSerialized] string _state;
        [System.NonSerialized] float _stateTime;
        Dictionary<string, object> P { get { return _params ?? (_params = new Dictionary<string, object>()); } }

        public void SetTrigger(string name) { P[name] = true; _state = name; _stateTime = 0f; }
        public void ResetTrigger(string name) { P[name] = false; }
        public void SetBool(string name, bool value) { P[name] = value; }
        public void SetInteger(string name, int value) { P[name] = value; }
        /// <summary>
        /// Sets the value at once, ignoring dampTime and deltaTime; Unity eases the parameter
        /// toward it over the damp time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { P[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state ?? entryState, _state == null ? 0f : _stateTime);
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo(new AnimationClip()) }; }

        internal override void EngineUpdate()
        {
            if (_state == null) return;
            _stateTime += Time.deltaTime * speed;
            if (_stateTime >= 1f) _state = null;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;
        readonly float _time;
        internal AnimatorStateInfo(string name, float time) { _name = name; _time = time; }
        public bool IsName(string name) { return name == _name; }
        public float normalizedTime { get { return _time; } }
    }

    public struct AnimatorClipInfo
    {
        readonly AnimationClip _clip;
        internal AnimatorClipInfo(AnimationClip clip) { _clip = clip; }
        public AnimationClip clip { get { return _clip; } }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
