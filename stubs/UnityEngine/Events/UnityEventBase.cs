// Stand-in for the Unity engine: UnityEventBase, the two listener lists of every UnityEvent.
// Persistent calls are the Inspector's setting (a target object, a method and maybe one fixed argument):
// Instantiate copies them, with targets inside the copied tree pointing at the clones. Runtime listeners
// (AddListener) are not copied, as in the engine: a clone starts without them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    /// <summary>What a persistent call passes to its method: the event's own arguments, nothing, or one fixed argument.</summary>
    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Internal rather than private so that Instantiate's copy (which reads the fields of the
        // concrete event type) sees them. The persistent list is copied; the runtime list is not.
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        protected UnityEventBase() { }

        /// <summary>The argument types Invoke passes (those a persistent call in EventDefined mode receives).</summary>
        internal virtual Type[] EventArgumentTypes { get { return Type.EmptyTypes; } }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        public Object GetPersistentTarget(int index)
        {
            return index >= 0 && index < m_PersistentCalls.Count ? m_PersistentCalls[index].m_Target : null;
        }

        public string GetPersistentMethodName(int index)
        {
            return index >= 0 && index < m_PersistentCalls.Count ? m_PersistentCalls[index].m_MethodName : "";
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            if (index >= 0 && index < m_PersistentCalls.Count) m_PersistentCalls[index].m_CallState = state;
        }

        /// <summary>Removes every runtime listener (those added with AddListener); persistent calls stay, as in the engine.</summary>
        public void RemoveAllListeners() { m_Calls.Clear(); }

        // ---- persistent calls: what the Inspector wires; for the host's scene table ----

        /// <summary>
        /// For the host (the Inspector's part): adds a persistent call, as a button's On Click () list in the
        /// Inspector holds. Unlike AddListener, it is part of the object's saved state: Instantiate copies it,
        /// and when the delegate's target is a component or object inside the copied tree, the clone's call goes
        /// to the clone's copy. The call is skipped while its target is destroyed. A delegate whose target is
        /// not an engine Object (a static method or a lambda) is kept as it is and shared by clones.
        /// </summary>
        public void AddPersistentListener(UnityAction call) { AddPersistent(call, PersistentListenerMode.Void, null); }

        /// <summary>For the host: a persistent call with a fixed int argument (see AddPersistentListener(UnityAction)).</summary>
        public void AddPersistentListener(UnityAction<int> call, int argument) { AddPersistent(call, PersistentListenerMode.Int, argument); }

        /// <summary>For the host: a persistent call with a fixed float argument (see AddPersistentListener(UnityAction)).</summary>
        public void AddPersistentListener(UnityAction<float> call, float argument) { AddPersistent(call, PersistentListenerMode.Float, argument); }

        /// <summary>For the host: a persistent call with a fixed string argument (see AddPersistentListener(UnityAction)).</summary>
        public void AddPersistentListener(UnityAction<string> call, string argument) { AddPersistent(call, PersistentListenerMode.String, argument); }

        /// <summary>For the host: a persistent call with a fixed bool argument (see AddPersistentListener(UnityAction)).</summary>
        public void AddPersistentListener(UnityAction<bool> call, bool argument) { AddPersistent(call, PersistentListenerMode.Bool, argument); }

        /// <summary>
        /// For the host: a persistent call with a fixed object argument, such as a slider passing itself to
        /// OnValueChanged(Slider). An argument inside a copied tree is remapped to its clone by Instantiate.
        /// </summary>
        public void AddPersistentListener<T>(UnityAction<T> call, T argument) where T : Object { AddPersistent(call, PersistentListenerMode.Object, argument); }

        /// <summary>
        /// For the host: a persistent call by name, as the Inspector stores it: the instance method
        /// <paramref name="methodName"/> (public or not) of <paramref name="target"/>, taking no argument or,
        /// failing that, the event's own arguments. Throws ArgumentException when there is no such method.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            if (ReferenceEquals(target, null)) throw new ArgumentNullException("target");
            MethodInfo m = FindMethod(target.GetType(), methodName, PersistentListenerMode.Void, null);
            PersistentListenerMode mode = PersistentListenerMode.Void;
            if (m == null)
            {
                m = FindMethod(target.GetType(), methodName, PersistentListenerMode.EventDefined, null);
                mode = PersistentListenerMode.EventDefined;
            }
            if (m == null) throw new ArgumentException("No method " + methodName + "() or " + methodName + "(event arguments) on " + target.GetType().Name);
            AddByMethod(target, m, mode, null);
        }

        /// <summary>
        /// For the host: a persistent call by name with one fixed argument: an int, float, string, bool or
        /// engine Object (null counts as an Object argument). Throws ArgumentException when the target has no
        /// instance method of that name taking that argument.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            if (ReferenceEquals(target, null)) throw new ArgumentNullException("target");
            PersistentListenerMode mode = ModeOf(argument);
            MethodInfo m = FindMethod(target.GetType(), methodName, mode, argument);
            if (m == null) throw new ArgumentException("No method " + methodName + "(" + (argument == null ? "Object" : argument.GetType().Name) + ") on " + target.GetType().Name);
            AddByMethod(target, m, mode, argument);
        }

        static PersistentListenerMode ModeOf(object argument)
        {
            switch (argument)
            {
                case null: return PersistentListenerMode.Object;
                case Object _: return PersistentListenerMode.Object;
                case int _: return PersistentListenerMode.Int;
                case float _: return PersistentListenerMode.Float;
                case string _: return PersistentListenerMode.String;
                case bool _: return PersistentListenerMode.Bool;
                default: throw new ArgumentException("A persistent call's argument is an int, float, string, bool or Object, not " + argument.GetType().Name);
            }
        }

        void AddByMethod(Object target, MethodInfo method, PersistentListenerMode mode, object argument)
        {
            var pc = new PersistentCall { m_Target = target, m_MethodName = method.Name, m_Mode = mode };
            pc.m_Handle.method = method;
            pc.SetArgument(mode, argument);
            m_PersistentCalls.Add(pc);
        }

        internal void AddPersistent(Delegate call, PersistentListenerMode mode, object argument)
        {
            if (call == null) throw new ArgumentNullException("call");
            var pc = new PersistentCall { m_MethodName = call.Method.Name, m_Mode = mode };
            pc.SetArgument(mode, argument);
            if (call.Target is Object target && call.GetInvocationList().Length == 1)
            {
                pc.m_Target = target;
                pc.m_Handle.method = call.Method;
            }
            else pc.m_Handle.callback = call;
            m_PersistentCalls.Add(pc);
        }

        internal MethodInfo FindMethod(Type type, string name, PersistentListenerMode mode, object argument)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && Accepts(m.GetParameters(), mode, argument)) return m;
            return null;
        }

        bool Accepts(ParameterInfo[] ps, PersistentListenerMode mode, object argument)
        {
            switch (mode)
            {
                case PersistentListenerMode.Void: return ps.Length == 0;
                case PersistentListenerMode.Int: return ps.Length == 1 && ps[0].ParameterType == typeof(int);
                case PersistentListenerMode.Float: return ps.Length == 1 && ps[0].ParameterType == typeof(float);
                case PersistentListenerMode.String: return ps.Length == 1 && ps[0].ParameterType == typeof(string);
                case PersistentListenerMode.Bool: return ps.Length == 1 && ps[0].ParameterType == typeof(bool);
                case PersistentListenerMode.Object:
                    return ps.Length == 1 && typeof(Object).IsAssignableFrom(ps[0].ParameterType)
                        && (argument == null || ps[0].ParameterType.IsInstanceOfType(argument));
                default:
                    Type[] types = EventArgumentTypes;
                    if (ps.Length != types.Length) return false;
                    for (int i = 0; i < ps.Length; i++) if (!ps[i].ParameterType.IsAssignableFrom(types[i])) return false;
                    return true;
            }
        }

        // ---- runtime listeners and invocation ----

        internal void AddCall(Delegate call) { if (call != null) m_Calls.Add(call); }

        internal void RemoveCall(Delegate call) { if (call != null) m_Calls.RemoveAll(d => d.Equals(call)); }

        /// <summary>
        /// Calls the persistent calls, then the runtime listeners, each list as it stood when Invoke began.
        /// Calls whose target object is destroyed are skipped, as in the engine. An exception from a listener
        /// leaves Invoke.
        /// </summary>
        internal void InvokeAll(object[] eventArgs, Action<Delegate> runRuntime)
        {
            PersistentCall[] persistent = m_PersistentCalls.ToArray();
            Delegate[] runtime = m_Calls.ToArray();
            foreach (PersistentCall pc in persistent) pc.Invoke(this, eventArgs);
            foreach (Delegate d in runtime)
                if (!(d.Target is Object o) || o != null) runRuntime(d);
        }

        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }

    /// <summary>One persistent call: target, method, mode and the fixed argument, copied by Instantiate.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        internal Object m_Target;
        internal string m_MethodName = "";
        internal PersistentListenerMode m_Mode = PersistentListenerMode.EventDefined;
        internal UnityEventCallState m_CallState = UnityEventCallState.RuntimeOnly;
        internal Object m_ObjectArgument;
        internal int m_IntArgument;
        internal float m_FloatArgument;
        internal string m_StringArgument = "";
        internal bool m_BoolArgument;
        // A value type of the engine, so Instantiate copies it as it is: the method, or the delegate of a call
        // whose target is not an engine Object.
        internal CallHandle m_Handle;

        internal void SetArgument(PersistentListenerMode mode, object argument)
        {
            switch (mode)
            {
                case PersistentListenerMode.Object: m_ObjectArgument = (Object)argument; break;
                case PersistentListenerMode.Int: m_IntArgument = (int)argument; break;
                case PersistentListenerMode.Float: m_FloatArgument = (float)argument; break;
                case PersistentListenerMode.String: m_StringArgument = (string)argument; break;
                case PersistentListenerMode.Bool: m_BoolArgument = (bool)argument; break;
            }
        }

        object[] Arguments(object[] eventArgs)
        {
            switch (m_Mode)
            {
                case PersistentListenerMode.Void: return Array.Empty<object>();
                case PersistentListenerMode.Object: return new object[] { m_ObjectArgument };
                case PersistentListenerMode.Int: return new object[] { m_IntArgument };
                case PersistentListenerMode.Float: return new object[] { m_FloatArgument };
                case PersistentListenerMode.String: return new object[] { m_StringArgument };
                case PersistentListenerMode.Bool: return new object[] { m_BoolArgument };
                default: return eventArgs;
            }
        }

        internal void Invoke(UnityEventBase owner, object[] eventArgs)
        {
            if (m_CallState == UnityEventCallState.Off) return;
            object[] args = Arguments(eventArgs);
            try
            {
                if (ReferenceEquals(m_Target, null))
                {
                    if (m_Handle.callback != null) m_Handle.callback.DynamicInvoke(args);
                    return;
                }
                if (m_Target == null) return;
                MethodInfo m = m_Handle.method;
                if (m == null || !m.DeclaringType.IsInstanceOfType(m_Target))
                    m = m_Handle.method = owner.FindMethod(m_Target.GetType(), m_MethodName, m_Mode, m_ObjectArgument);
                if (m == null)
                {
                    Debug.LogError("Invalid method data for " + m_MethodName + " on " + m_Target.GetType().Name);
                    return;
                }
                m.Invoke(m_Target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    internal struct CallHandle
    {
        internal MethodInfo method;
        internal Delegate callback;
    }
}
