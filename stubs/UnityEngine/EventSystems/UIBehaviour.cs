// Stand-in for the Unity engine: UIBehaviour, the MonoBehaviour base of the UI components (they get the lifecycle messages).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        /// <summary>Whether the component is enabled on an active object.</summary>
        public virtual bool IsActive() { return isActiveAndEnabled; }

        /// <summary>Whether the component has been destroyed.</summary>
        public bool IsDestroyed() { return this == null; }
    }
}
