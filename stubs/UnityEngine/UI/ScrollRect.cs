// Stand-in for the Unity engine: ScrollRect, a scroll view whose normalized position is kept as data (content is not moved).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] Scrollbar m_HorizontalScrollbar;
        [SerializeField] Scrollbar m_VerticalScrollbar;
        // Where the view stands: 0..1 per axis, (0, 1) being the top left (nothing is laid out, so it is kept as is).
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [NonSerialized] Scrollbar m_ListenedHorizontal, m_ListenedVertical;

        protected ScrollRect() { }

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }

        /// <summary>The horizontal scrollbar: its value follows the horizontal position and moving it scrolls the view.</summary>
        public Scrollbar horizontalScrollbar
        {
            get { return m_HorizontalScrollbar; }
            set { m_HorizontalScrollbar = value; if (isActiveAndEnabled) Listen(); UpdateScrollbars(); }
        }

        /// <summary>The vertical scrollbar: its value follows the vertical position and moving it scrolls the view.</summary>
        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set { m_VerticalScrollbar = value; if (isActiveAndEnabled) Listen(); UpdateScrollbars(); }
        }

        /// <summary>Raised with the new normalized position when it changes.</summary>
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>The scroll position, 0..1 per axis: x from left (0) to right (1), y from bottom (0) to top (1).</summary>
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { SetNormalizedPosition(value, 0); } }

        public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { SetNormalizedPosition(value, 1); } }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            Vector2 p = m_NormalizedPosition;
            if ((axis == 0 ? p.x : p.y) == value) return;
            if (axis == 0) p.x = value; else p.y = value;
            m_NormalizedPosition = p;
            UpdateScrollbars();
            m_OnValueChanged.Invoke(m_NormalizedPosition);
        }

        void SetHorizontalNormalizedPosition(float value) { SetNormalizedPosition(value, 0); }

        void SetVerticalNormalizedPosition(float value) { SetNormalizedPosition(value, 1); }

        void UpdateScrollbars()
        {
            if (m_HorizontalScrollbar != null && m_HorizontalScrollbar.value != m_NormalizedPosition.x) m_HorizontalScrollbar.value = m_NormalizedPosition.x;
            if (m_VerticalScrollbar != null && m_VerticalScrollbar.value != m_NormalizedPosition.y) m_VerticalScrollbar.value = m_NormalizedPosition.y;
        }

        void Listen()
        {
            Unlisten();
            m_ListenedHorizontal = m_HorizontalScrollbar;
            m_ListenedVertical = m_VerticalScrollbar;
            if (m_ListenedHorizontal != null) m_ListenedHorizontal.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            if (m_ListenedVertical != null) m_ListenedVertical.onValueChanged.AddListener(SetVerticalNormalizedPosition);
        }

        void Unlisten()
        {
            if (!ReferenceEquals(m_ListenedHorizontal, null)) m_ListenedHorizontal.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
            if (!ReferenceEquals(m_ListenedVertical, null)) m_ListenedVertical.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            m_ListenedHorizontal = m_ListenedVertical = null;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Listen();
            UpdateScrollbars();
        }

        protected override void OnDisable()
        {
            Unlisten();
            base.OnDisable();
        }
    }
}
