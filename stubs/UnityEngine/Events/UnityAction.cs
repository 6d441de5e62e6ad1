// Stand-in for the Unity engine: UnityAction, the callback type of UnityEvent listeners.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
