// Stand-in for Unity's Animator, AnimatorUpdateMode, AnimatorStateInfo, AnimatorClipInfo and StateMachineBehaviour: parameters and a
// played state per layer, rewound when the animator is disabled, on scaled or unscaled time; no controller runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        const float DefaultLength = 1f;
        class State { public string name; public float t0, n0; }
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, State> layers = new Dictionary<int, State>();
        float speedValue = 1f;

        public AnimatorUpdateMode updateMode { get; set; }

        // Changing speed keeps the normalized time reached so far and grows from there at the new rate.
        public float speed
        {
            get => speedValue;
            set { foreach (var s in layers.Values) { s.n0 = Normalized(s); s.t0 = Now; } speedValue = value; }
        }

        float Now => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;

        float Normalized(State s) => s.n0 + (Now - s.t0) * speedValue / DefaultLength;

        // As Unity does when an animator is disabled: its states and parameters go, so the next enable plays afresh.
        internal void Rewind()
        {
            layers.Clear();
            parameters.Clear();
        }

        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;

        // As in Unity, Play without a normalized time leaves an already-current state running.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (layer < 0) layer = 0;
            if (layers.TryGetValue(layer, out var cur) && cur.name == stateName && float.IsNegativeInfinity(normalizedTime)) return;
            layers[layer] = new State { name = stateName, t0 = Now, n0 = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!layers.TryGetValue(layerIndex, out var s)) layers[layerIndex] = s = new State { name = "", t0 = Now };
            return new AnimatorStateInfo(s.name, Normalized(s), DefaultLength);
        }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            stateName = name;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }

        // Accepts "State" or "Layer.State".
        public bool IsName(string name) => stateName != null && (name == stateName || name.EndsWith("." + stateName));
    }

    public struct AnimatorClipInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
