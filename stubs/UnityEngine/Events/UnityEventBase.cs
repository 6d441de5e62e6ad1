// Stand-in for the Unity engine: UnityEventBase, the listener list of every UnityEvent. Runtime listeners
// (AddListener) are not copied by Instantiate, as in the engine: a clone starts without them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        protected UnityEventBase() { }

        internal void AddCall(Delegate call) { if (call != null) m_Calls.Add(call); }

        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }
}
