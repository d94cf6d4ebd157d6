// Stand-in for UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour: parameters are stored and read back; no animation runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        [NonSerialized] private Dictionary<string, bool> bools;
        [NonSerialized] private Dictionary<string, float> floats;
        [NonSerialized] private Dictionary<string, int> ints;
        [NonSerialized] private HashSet<string> triggers;
        [NonSerialized] private string stateName;

        Dictionary<string, bool> Bools { get { return bools ?? (bools = new Dictionary<string, bool>()); } }
        Dictionary<string, float> Floats { get { return floats ?? (floats = new Dictionary<string, float>()); } }
        Dictionary<string, int> Ints { get { return ints ?? (ints = new Dictionary<string, int>()); } }
        HashSet<string> Triggers { get { return triggers ?? (triggers = new HashSet<string>()); } }

        public void SetBool(string name, bool value) { Bools[name] = value; }
        public bool GetBool(string name) { bool v; return Bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { Floats[name] = value; }
        public float GetFloat(string name) { float v; return Floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { Ints[name] = value; }
        public int GetInteger(string name) { int v; return Ints.TryGetValue(name, out v) ? v : 0; }
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void ResetTrigger(string name) { Triggers.Remove(name); }

        public void Play(string stateName) { this.stateName = stateName; }
        public void Play(string stateName, int layer) { this.stateName = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { this.stateName = stateName; }

        // No clips exist, so the current state has no length.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName, 0f);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string name;
        private readonly float m_Length;

        internal AnimatorStateInfo(string name, float length) { this.name = name; m_Length = length; }

        public float length { get { return m_Length; } }
        public bool IsName(string name) { return name != null && name == this.name; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }
}
