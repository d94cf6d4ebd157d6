// Stand-in for UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour: parameters are stored and read back; no animation runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] private Dictionary<string, bool> bools;
        [NonSerialized] private Dictionary<string, int> ints;
        [NonSerialized] private string stateName;

        Dictionary<string, bool> Bools { get { return bools ?? (bools = new Dictionary<string, bool>()); } }
        Dictionary<string, int> Ints { get { return ints ?? (ints = new Dictionary<string, int>()); } }

        public void SetBool(string name, bool value) { Bools[name] = value; }
        public bool GetBool(string name) { bool v; return Bools.TryGetValue(name, out v) && v; }
        public void SetInteger(string name, int value) { Ints[name] = value; }
        public int GetInteger(string name) { int v; return Ints.TryGetValue(name, out v) ? v : 0; }

        /// <summary>
        /// Layer and normalizedTime are ignored and any name is stored, whereas Unity warns about a
        /// state that does not exist and stays in its current one.
        /// </summary>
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
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }
}
