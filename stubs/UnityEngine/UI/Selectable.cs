// Stand-in for the Unity engine: Selectable, the base of the UI controls (interactable flag, target graphic, sprite states, selection).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] SpriteState m_SpriteState;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        protected Selectable() { }

        public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }

        /// <summary>
        /// The graphic the control's states apply to: the Graphic (Image, Text...) on the same object, as the
        /// editor assigns when the control is added.
        /// </summary>
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null && gameObject != null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic;
            }
        }

        /// <summary>The target graphic when it is an Image.</summary>
        public Image image { get { return targetGraphic as Image; } }

        /// <summary>Whether the control takes input; turning it off deselects it.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value) Deselect();
            }
        }

        protected override void OnDisable()
        {
            Deselect();
            base.OnDisable();
        }

        void Deselect()
        {
            EventSystem es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
        }
    }
}
