// Stand-in for the Unity engine: UnityEvent, an event with runtime listeners.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        /// <summary>Adds a runtime listener: not copied by Instantiate (see UnityEventBase).</summary>
        public void AddListener(UnityAction call) { AddCall(call); }
    }
}
