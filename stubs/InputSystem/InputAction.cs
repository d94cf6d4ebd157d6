// Stand-in for UnityEngine.InputSystem.InputAction and InputActionMap (Unity's Input System): actions fire started/performed/canceled from the host's device feed (StandIn.Devices).
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputAction
    {
        public struct CallbackContext
        {
            internal InputAction m_Action;
            public TValue ReadValue<TValue>() where TValue : struct { return m_Action.ReadValue<TValue>(); }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        private readonly string m_Name;
        private readonly bool m_ReleaseOnly;
        internal InputActionMap m_Map;
        private bool m_Enabled;
        private bool m_InProgress;
        private int m_PerformedFrame = -1;
        private object m_Value;

        /// <summary>
        /// This stub ignores type and binding, so Button, Value and PassThrough actions behave
        /// alike here, unlike Unity, where the type decides when started, performed and canceled
        /// fire and binding adds a binding.
        /// </summary>
        public InputAction(string name = null, InputActionType type = default, string binding = null, string interactions = null)
        {
            m_Name = name;
            // "Press(behavior=1)" is Unity's release-only press: started on press, performed on release.
            m_ReleaseOnly = interactions != null && interactions.Replace(" ", "").ToLowerInvariant().Contains("press(behavior=1)");
        }

        public string name { get { return m_Name; } }
        public InputActionMap actionMap { get { return m_Map; } }
        public bool enabled { get { return m_Enabled; } }
        public bool triggered { get { return m_Enabled && m_PerformedFrame == Time.frameCount; } }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return m_Enabled && m_Value is TValue v ? v : default;
        }

        public void Enable()
        {
            if (m_Enabled) return;
            m_Enabled = true;
            StandIn.Devices.enabledActions.Add(this);
        }

        public void Disable()
        {
            if (!m_Enabled) return;
            StandIn.Devices.enabledActions.Remove(this);
            if (m_InProgress) { m_InProgress = false; Fire(canceled); }
            m_Enabled = false;
            m_Value = null;
        }

        internal void Press()
        {
            if (m_InProgress) Release();
            m_Value = 1f;
            m_InProgress = true;
            Fire(started);
            if (!m_ReleaseOnly) Performed();
        }

        internal void Release()
        {
            if (!m_InProgress) return;
            m_Value = 0f;
            m_InProgress = false;
            if (m_ReleaseOnly) Performed();
            else Fire(canceled);
        }

        internal void SetValue(object value)
        {
            m_Value = value;
            Performed();
        }

        void Performed()
        {
            m_PerformedFrame = Time.frameCount + 1;
            Fire(performed);
        }

        void Fire(Action<CallbackContext> e)
        {
            if (e != null) e(new CallbackContext { m_Action = this });
        }
    }

    public class InputActionMap
    {
        private readonly string m_Name;
        private readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null) { m_Name = name; }

        public string name { get { return m_Name; } }
        public bool enabled { get { return m_Actions.Exists(a => a.enabled); } }

        /// <summary>
        /// This stub accepts an empty or repeated name without a check, unlike Unity, which throws
        /// for either.
        /// </summary>
        public InputAction AddAction(string name, InputActionType type = default, string binding = null, string interactions = null)
        {
            var action = new InputAction(name, type, binding, interactions) { m_Map = this };
            m_Actions.Add(action);
            return action;
        }

        public void Enable() { foreach (var a in m_Actions) a.Enable(); }
        public void Disable() { foreach (var a in m_Actions) a.Disable(); }
    }
}
