// Stand-in for the Unity engine: ParticleSystem, its playing state and the settings the scripts change; no particles are simulated.
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public class ParticleSystem : Component, IEngineTick
    {
        /// <summary>A value of a module: a constant, or a range between two constants.</summary>
        [Serializable]
        public struct MinMaxCurve
        {
            ParticleSystemCurveMode m_Mode;
            float m_ConstantMin;
            float m_ConstantMax;

            public MinMaxCurve(float constant) { m_Mode = ParticleSystemCurveMode.Constant; m_ConstantMin = m_ConstantMax = constant; }
            public MinMaxCurve(float min, float max) { m_Mode = ParticleSystemCurveMode.TwoConstants; m_ConstantMin = min; m_ConstantMax = max; }

            public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
            public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
            public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }

            /// <summary>The value at a point of the particle's life (lerp between the two constants, 0..1).</summary>
            public float Evaluate(float time, float lerpFactor = 0f)
            {
                return m_Mode == ParticleSystemCurveMode.TwoConstants ? Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor) : m_ConstantMax;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>The force-over-lifetime module: a view onto the system's settings, as in the engine.</summary>
        public struct ForceOverLifetimeModule
        {
            readonly ParticleSystem m_System;
            internal ForceOverLifetimeModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_ForceEnabled; } set { m_System.m_ForceEnabled = value; } }
            public MinMaxCurve x { get { return m_System.m_ForceX; } set { m_System.m_ForceX = value; } }
            public MinMaxCurve y { get { return m_System.m_ForceY; } set { m_System.m_ForceY = value; } }
            public MinMaxCurve z { get { return m_System.m_ForceZ; } set { m_System.m_ForceZ = value; } }
            public ParticleSystemSimulationSpace space { get { return m_System.m_ForceSpace; } set { m_System.m_ForceSpace = value; } }
            public bool randomized { get { return m_System.m_ForceRandomized; } set { m_System.m_ForceRandomized = value; } }
        }

        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] bool m_Loop = true;
        [SerializeField] float m_Duration = 5f;
        [SerializeField] float m_StartSize = 1f;
        [SerializeField] bool m_ForceEnabled;
        [SerializeField] MinMaxCurve m_ForceX, m_ForceY, m_ForceZ;
        [SerializeField] ParticleSystemSimulationSpace m_ForceSpace;
        [SerializeField] bool m_ForceRandomized;

        [NonSerialized] bool m_Playing, m_Paused, m_Woken;
        [NonSerialized] int m_LastTickFrame = -1;
        [NonSerialized] float m_Time;

        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }

        [Obsolete("startSize property is deprecated. Use main.startSize or main.startSizeMultiplier instead.")]
        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }

        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float duration { get { return m_Duration; } }
        public float time { get { Wake(); return m_Time; } set { m_Time = value; } }

        public bool isPlaying { get { Wake(); return m_Playing && !m_Paused; } }
        public bool isPaused { get { Wake(); return m_Paused; } }
        public bool isStopped { get { Wake(); return !m_Playing; } }
        public bool isEmitting { get { return isPlaying; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            Wake();
            if (!m_Paused) m_Time = 0f;
            m_Playing = true;
            m_Paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            Wake();
            m_Playing = m_Paused = false;
            m_Time = 0f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            Wake();
            if (m_Playing) m_Paused = true;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }

        ParticleSystem[] Children()
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
            return Array.FindAll(all, p => p != this);
        }

        /// <summary>Play on awake: the first time the system is seen on an active object.</summary>
        void Wake()
        {
            if (m_Woken || gameObject == null || !gameObject.activeInHierarchy) return;
            m_Woken = true;
            if (m_PlayOnAwake) { m_Playing = true; m_Time = 0f; }
        }

        void IEngineTick.Tick(float deltaTime)
        {
            // An object switched off and on again plays from the start, as on awake.
            if (m_LastTickFrame >= 0 && m_LastTickFrame < Time.frameCount - 1) { m_Woken = false; m_Playing = m_Paused = false; }
            m_LastTickFrame = Time.frameCount;
            Wake();
            if (!m_Playing || m_Paused) return;
            m_Time += deltaTime;
            if (m_Time >= m_Duration)
            {
                if (m_Loop) m_Time %= m_Duration > 0f ? m_Duration : 1f;
                else { m_Playing = false; m_Time = 0f; }
            }
        }
    }
}
