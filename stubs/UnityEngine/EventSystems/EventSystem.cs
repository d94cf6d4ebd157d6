// Stand-in for UnityEngine.EventSystems.EventSystem: the selected object, with OnDeselect/OnSelect sent as Unity's, and OnUpdateSelected each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        [NonSerialized] private GameObject m_CurrentSelected;
        [NonSerialized] private bool m_Selecting;

        /// <summary>
        /// The most recently enabled system is current here, unlike Unity, where the first one
        /// enabled stays current.
        /// </summary>
        public static EventSystem current { get { return s_Enabled.Count > 0 ? s_Enabled[s_Enabled.Count - 1] : null; } }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        internal static void StandInReset() { s_Enabled.Clear(); }

        protected virtual void OnEnable() { s_Enabled.Remove(this); s_Enabled.Add(this); }
        protected virtual void OnDisable() { s_Enabled.Remove(this); }

        /// <summary>
        /// In Unity the input module sends OnUpdateSelected and processes input, while this Update
        /// only sends OnUpdateSelected from the current system.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this || m_CurrentSelected == null) return;
            Send<IUpdateSelectedHandler>(m_CurrentSelected, h => h.OnUpdateSelected(new BaseEventData(this)));
        }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_Selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            if (selected == m_CurrentSelected) return;
            m_Selecting = true;
            try
            {
                Send<IDeselectHandler>(m_CurrentSelected, h => h.OnDeselect(pointer));
                m_CurrentSelected = selected;
                Send<ISelectHandler>(m_CurrentSelected, h => h.OnSelect(pointer));
            }
            finally { m_Selecting = false; }
        }

        // Calls the handler on every active and enabled component of the object that implements it.
        private static void Send<T>(GameObject go, Action<T> call)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (T handler in go.GetComponents<T>())
                if (!(handler is Behaviour b) || b.isActiveAndEnabled) call(handler);
        }
    }
}
