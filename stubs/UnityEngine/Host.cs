// Stand-in for the Unity engine: the player loop. The host program (the player example, or a test)
// builds scenes through SceneBuilder and runs frames; this class calls the scripts' messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the player loop over static registries of objects, scripts, timed invokes and pending
    /// destroys. Each Frame first starts scripts that are already awake, then drains the fixed-step
    /// accumulator with FixedUpdate and physics. After that it runs input, Update, engine ticks,
    /// invokes, coroutines, LateUpdate and OnGUI, carries out the destroys that are due, and at the
    /// end loads any scene requested during the frame. Scripts are called by reflection through a
    /// cache of method lookups. While suspended, as during a scene build, new objects are held back
    /// and get Awake and OnEnable only when the last Resume runs.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Given a scene name, the action that builds that scene's objects, or null when no such scene is in the build.</summary>
        public static Func<string, Action> SceneBuilder;

        internal enum Phase { Fixed, Update }

        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
            public bool cancelled;
        }

        sealed class PendingDestroy { public Object obj; public float time; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly List<GameObject> suspended = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int suspendCount;
        static string pendingScene;
        static float fixedAccumulator;

        public static bool InFrame { get; private set; }

        // ---- the frame loop ----

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the given scaled seconds have passed (at least one frame).</summary>
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end && Time.timeScale > 0f);
        }

        /// <summary>Runs one frame; input, if given, runs before the scripts' Update, where the event system delivers clicks.</summary>
        public static void Frame(Action input = null)
        {
            InFrame = true;
            Time.BeginFrame(FrameTime);

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled) { mb.m_Started = true; Call(mb, "Start"); }

            fixedAccumulator += Time.deltaTime;
            // Steps run until the accumulator drains, with no per-frame limit like Unity's
            // Time.maximumDeltaTime, so one long frame gives as many FixedUpdate calls as fit in
            // it.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                EachStarted("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixedTimeStep = false;
                RunCoroutines(Phase.Fixed);
            }

            input?.Invoke();
            EachStarted("Update");
            foreach (Object o in FindObjects(typeof(IEngineTick), false))
                if (!(o is Behaviour b) || b.enabled) ((IEngineTick)o).Tick(Time.deltaTime);
            RunInvokes();
            RunCoroutines(Phase.Update);
            EachStarted("LateUpdate");
            // OnGUI runs exactly once per frame here, after LateUpdate, while Unity may call it
            // several times a frame, once for each GUI event such as layout and repaint.
            EachStarted("OnGUI");
            RunDestroys(false);
            InFrame = false;
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; DoLoadScene(s); }
        }

        static void EachStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled) Call(mb, message);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.m_Destroyed) { invokes.Remove(e); continue; }
                if (Time.time < e.time) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else { invokes.Remove(e); e.owner.m_Invokes.Remove(e); }
                if (e.owner.gameObject.activeInHierarchy) Call(e.owner, e.method);
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                    if (!co.finished && co.Ready(phase)) co.Step();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            var e = new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat };
            invokes.Add(e);
            owner.m_Invokes.Add(e);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object result = null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                result = m.Invoke(mb, ps.Length == 1 ? new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) } : null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            // Here any called message that returns an IEnumerator starts a coroutine, Awake and
            // Update included. Unity runs Start and some event messages as coroutines, but not
            // Awake or Update.
            if (result is IEnumerator routine && mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>SendMessage: calls the method on every script of an active object, enabled or not.</summary>
        internal static bool Deliver(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) any |= Call(mb, name, arg);
            return any;
        }

        // ---- object registry and lifecycle ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (suspendCount > 0) suspended.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.m_Destroyed && !go.isPrefab) yield return go;
        }

        public static List<Object> FindObjects(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (GameObject go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        /// <summary>Every live object of the type, including those on inactive objects (for the host and the engine's own parts).</summary>
        public static List<T> All<T>() { return FindObjects(typeof(T), true).ConvertAll(o => (T)(object)o); }

        internal static void Suspend() { suspendCount++; }

        internal static void Resume()
        {
            if (--suspendCount > 0) return;
            GameObject[] pending = suspended.ToArray();
            suspended.Clear();
            foreach (GameObject go in pending)
                if (!go.m_Destroyed && go.activeInHierarchy) AwakenObject(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (suspendCount > 0 || !(c is MonoBehaviour m) || !c.gameObject.activeInHierarchy) return;
            Awaken(m);
        }

        static void AwakenObject(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_OnEnableSent && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableSent = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableSent) return;
            mb.m_OnEnableSent = false;
            Call(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (suspendCount > 0 || go.isPrefab) return;
            if (active)
            {
                AwakenObject(go);
                foreach (Transform child in go.transform.m_Children.ToArray())
                    if (child.m_GameObject.activeInHierarchy) HierarchyActiveChanged(child.m_GameObject, true);
            }
            else
            {
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) { Disable(mb); mb.StopAllCoroutines(); }
                foreach (Transform child in go.transform.m_Children.ToArray())
                    if (child.m_GameObject.m_ActiveSelf) HierarchyActiveChanged(child.m_GameObject, false);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_Awoken || suspendCount > 0 || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Awaken(mb); else Disable(mb);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new PendingDestroy { obj = obj, time = Time.time + t });
        }

        static void RunDestroys(bool all)
        {
            foreach (PendingDestroy d in destroys.ToArray())
                if (all || d.time <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.m_GameObject);
                foreach (Component c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Destroyed = true;
                go.m_Destroyed = true;
                objects.Remove(go);
                return;
            }
            if (obj is Transform tr) { DestroyNow(tr.gameObject); return; }
            if (obj is MonoBehaviour mb)
            {
                if (mb.gameObject.activeInHierarchy) Disable(mb);
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                behaviours.Remove(mb);
            }
            if (obj is Component comp) comp.gameObject.m_Components.Remove(comp);
            obj.m_Destroyed = true;
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            if (InFrame) pendingScene = name;
            else DoLoadScene(name);
        }

        static void DoLoadScene(string name)
        {
            Action build = SceneBuilder?.Invoke(name);
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneObjects())
                if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            foreach (PendingDestroy d in destroys.ToArray()) if (d.obj.m_Destroyed) destroys.Remove(d);
            SceneManagement.SceneManager.SetActive(name);
            Time.LevelLoaded();
            Suspend();
            try { build(); }
            finally { Resume(); }
        }

        /// <summary>What the player does when the application quits: OnApplicationQuit to every active script, then the prefs saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Ends every object, pending call and scene, and restarts the clock: a fresh player for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
            suspended.Clear();
            suspendCount = 0;
            pendingScene = null;
            fixedAccumulator = 0f;
            Time.Reset();
            SceneManagement.SceneManager.SetActive("");
        }
    }

    /// <summary>An engine component that the host advances once a frame (agents, animators, sounds).</summary>
    internal interface IEngineTick
    {
        void Tick(float deltaTime);
    }
}
