// Stand-in for the Unity engine: the data passed with UI events (AbstractEventData, BaseEventData, PointerEventData).
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual void Reset() { m_Used = false; }
        public virtual void Use() { m_Used = true; }
        public virtual bool used { get { return m_Used; } }
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        EventSystem system { get { return m_EventSystem != null ? m_EventSystem : EventSystem.current; } }

        /// <summary>The event system's selected object; setting it selects another.</summary>
        public GameObject selectedObject
        {
            get { EventSystem es = system; return es != null ? es.currentSelectedGameObject : null; }
            set { EventSystem es = system; if (es != null) es.SetSelectedGameObject(value, this); }
        }
    }

    /// <summary>A pointer (mouse or touch) event. A null PointerEventData given to a UI component's handler counts as a left click.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public int pointerId { get; set; } = -1;
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; } = InputButton.Left;
    }
}
