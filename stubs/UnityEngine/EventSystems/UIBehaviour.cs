// Stand-in for the Unity engine: UIBehaviour, the MonoBehaviour base of the UI components (they get the lifecycle messages).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}
