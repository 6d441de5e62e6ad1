// Stand-in for the Unity engine: MonoBehaviour, with coroutines and Invoke run by the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_Started, m_OnEnableSent;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<Host.InvokeEntry> m_Invokes = new List<Host.InvokeEntry>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            // The stub does not check whether the GameObject is active before starting the
            // coroutine, unlike Unity, which refuses to start a coroutine on an inactive
            // GameObject and logs an error.
            var co = new Coroutine(this, routine, null);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            var co = new Coroutine(this, routine, methodName);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { foreach (var e in m_Invokes) e.cancelled = true; m_Invokes.Clear(); }

        public void CancelInvoke(string methodName)
        {
            foreach (var e in m_Invokes.ToArray()) if (e.method == methodName) { e.cancelled = true; m_Invokes.Remove(e); }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>A running coroutine: a stack of iterators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeTime;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
            owner.m_Coroutines.Remove(this);
        }

        /// <summary>Whether the thing it waits on lets it go on at this point of the frame.</summary>
        internal bool Ready(Host.Phase phase)
        {
            switch (waitingFor)
            {
                case null: return phase == Host.Phase.Update;
                case WaitForSeconds _: return phase == Host.Phase.Update && Time.time >= resumeTime;
                case WaitForFixedUpdate _: return phase == Host.Phase.Fixed;
                case Coroutine c: return phase == Host.Phase.Update && c.finished;
                case AsyncOperation op: return phase == Host.Phase.Update && op.isDone;
                default: return phase == Host.Phase.Update;
            }
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Step()
        {
            waitingFor = null;
            while (!finished)
            {
                if (m_Stack.Count == 0) { Stop(); return; }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                waitingFor = y;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.m_Seconds;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone starts true in this stub, so a coroutine that yields a new AsyncOperation resumes
        /// on the next Update; in Unity, isDone turns true only when the operation it tracks has
        /// finished.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
