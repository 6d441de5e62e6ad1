// Stand-in for the Unity engine: the UI Toggle (isOn, onValueChanged, membership of a ToggleGroup).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        /// <summary>The checkmark graphic (kept as data).</summary>
        public Graphic graphic;

        /// <summary>Raised with the new state whenever isOn changes.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;

        protected Toggle() { }

        /// <summary>The group this toggle belongs to; setting it joins the new group (turning its other toggles off if this one is on).</summary>
        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; SetToggleGroup(m_Group, true); }
        }

        /// <summary>
        /// The state. Setting a new value raises onValueChanged; in a group, turning one on turns the others
        /// off, and the last one cannot be turned off unless the group allows switching off.
        /// </summary>
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            ToggleGroup oldGroup = m_Group;
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && newGroup != oldGroup && isOn && IsActive()) newGroup.NotifyToggleOn(this);
        }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
            }
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        /// <summary>A click (left button or null data) flips the toggle when it is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }
}
