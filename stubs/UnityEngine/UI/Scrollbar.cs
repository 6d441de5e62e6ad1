// Stand-in for the Unity engine: the UI Scrollbar (value 0..1, size, onValueChanged).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_HandleRect;
        [SerializeField] float m_Value;
        [SerializeField] float m_Size = 0.2f;
        [SerializeField] int m_NumberOfSteps;
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

        protected Scrollbar() { }

        public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }

        /// <summary>The scroll position, kept between 0 and 1 (snapped to steps when numberOfSteps > 1); a change raises onValueChanged.</summary>
        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            set { Set(value, true); }
        }

        /// <summary>The handle's share of the bar, between 0 and 1.</summary>
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }

        /// <summary>The number of positions the value snaps to (0 or 1: none); raises onValueChanged when that moves the value.</summary>
        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set
            {
                if (m_NumberOfSteps == value) return;
                float old = this.value;
                m_NumberOfSteps = value;
                if (old != this.value) m_OnValueChanged.Invoke(this.value);
            }
        }

        public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
        }

        void Set(float input, bool sendCallback)
        {
            float current = value;
            m_Value = Mathf.Clamp01(input);
            if (current == value) return;
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }
    }
}
