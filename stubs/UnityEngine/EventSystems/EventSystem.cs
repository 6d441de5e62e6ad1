// Stand-in for the Unity engine: EventSystem, which holds the selected UI object (no input is read).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // The enabled event systems, in the order they were enabled; the first is current.
        static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        [NonSerialized] GameObject m_CurrentSelected;

        protected EventSystem() { }

        /// <summary>
        /// The active event system: the first enabled one (as in the engine, set in OnEnable); failing that,
        /// any enabled one on an active object in the scene (one built but not yet sent OnEnable).
        /// </summary>
        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(es => es == null || !es.isActiveAndEnabled);
                if (s_EventSystems.Count > 0) return s_EventSystems[0];
                foreach (EventSystem es in Host.All<EventSystem>()) if (es.isActiveAndEnabled) return es;
                return null;
            }
        }

        /// <summary>The selected object (a clicked button selects itself); null when it has been destroyed.</summary>
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        public void SetSelectedGameObject(GameObject selected) { m_CurrentSelected = selected; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_EventSystems.Contains(this)) s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }
    }
}
