// Stand-in for the Unity engine: EventSystem, which holds the selected UI object (no input is read).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // The enabled event systems, in the order they were enabled; the first is current.
        static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        [SerializeField] GameObject m_FirstSelected;
        [SerializeField] bool m_sendNavigationEvents = true;
        [SerializeField] int m_DragThreshold = 5;
        [NonSerialized] GameObject m_CurrentSelected;
        [NonSerialized] bool m_SelectionGuard;

        protected EventSystem() { }

        /// <summary>
        /// The active event system: the first enabled one (as in the engine, set in OnEnable); failing that,
        /// any enabled one on an active object in the scene (one built but not yet sent OnEnable). Setting it
        /// makes an enabled event system the current one.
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
            set
            {
                int index = s_EventSystems.IndexOf(value);
                if (index < 0) return;
                s_EventSystems.RemoveAt(index);
                s_EventSystems.Insert(0, value);
            }
        }

        public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
        public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        /// <summary>The selected object (a clicked button selects itself); null when it has been destroyed.</summary>
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        public bool alreadySelecting { get { return m_SelectionGuard; } }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        /// <summary>Selects an object: OnDeselect goes to the handlers of the old one, OnSelect to those of the new one.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected) return;
                if (pointer == null) pointer = new BaseEventData(this);
                Execute<IDeselectHandler>(m_CurrentSelected, h => h.OnDeselect(pointer));
                m_CurrentSelected = selected;
                Execute<ISelectHandler>(m_CurrentSelected, h => h.OnSelect(pointer));
            }
            finally { m_SelectionGuard = false; }
        }

        /// <summary>Calls the handler on each enabled component of an active object that implements it, as ExecuteEvents does.</summary>
        internal static bool Execute<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                any = true;
                try { call(handler); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return any;
        }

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
