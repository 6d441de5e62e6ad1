// Stand-in for the Unity engine: UnityEvent and UnityEvent<T0>/<T0,T1>, events with persistent calls and runtime listeners.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        /// <summary>Adds a runtime listener: not copied by Instantiate (see UnityEventBase).</summary>
        public void AddListener(UnityAction call) { AddCall(call); }

        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke() { InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)()); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        static readonly Type[] s_Types = { typeof(T0) };

        public UnityEvent() { }

        internal override Type[] EventArgumentTypes { get { return s_Types; } }

        /// <summary>Adds a runtime listener: not copied by Instantiate (see UnityEventBase).</summary>
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        /// <summary>
        /// For the host: adds a persistent call that receives the event's argument (the Inspector's "dynamic"
        /// call), copied by Instantiate with its target remapped (see UnityEventBase.AddPersistentListener(UnityAction)).
        /// </summary>
        public void AddPersistentListener(UnityAction<T0> call)
        {
            AddPersistent(call, PersistentListenerMode.EventDefined, null);
        }

        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        static readonly Type[] s_Types = { typeof(T0), typeof(T1) };

        public UnityEvent() { }

        internal override Type[] EventArgumentTypes { get { return s_Types; } }

        /// <summary>Adds a runtime listener: not copied by Instantiate (see UnityEventBase).</summary>
        public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }

        public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

        /// <summary>For the host: a persistent call receiving the event's arguments (see UnityEvent&lt;T0&gt;.AddPersistentListener).</summary>
        public void AddPersistentListener(UnityAction<T0, T1> call)
        {
            AddPersistent(call, PersistentListenerMode.EventDefined, null);
        }

        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(new object[] { arg0, arg1 }, d => ((UnityAction<T0, T1>)d)(arg0, arg1)); }
    }
}
