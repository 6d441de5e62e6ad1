// Stand-in for the Unity engine: ParticleSystem, the settings the scripts change; no particles are simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>A value of a module: a constant.</summary>
        [Serializable]
        public struct MinMaxCurve
        {
            float m_Constant;

            public MinMaxCurve(float constant) { m_Constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>The force-over-lifetime module: a view onto the system's settings, as in the engine.</summary>
        public struct ForceOverLifetimeModule
        {
            readonly ParticleSystem m_System;
            internal ForceOverLifetimeModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve x { get { return m_System.m_ForceX; } set { m_System.m_ForceX = value; } }
            public MinMaxCurve y { get { return m_System.m_ForceY; } set { m_System.m_ForceY = value; } }
            public MinMaxCurve z { get { return m_System.m_ForceZ; } set { m_System.m_ForceZ = value; } }
        }

        [SerializeField] float m_StartSize = 1f;
        [SerializeField] MinMaxCurve m_ForceX, m_ForceY, m_ForceZ;

        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }

        [Obsolete("startSize property is deprecated. Use main.startSize or main.startSizeMultiplier instead.")]
        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
    }
}
