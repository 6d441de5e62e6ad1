// Stand-in for the Unity engine: ReflectionProbe, its refresh settings kept as state and renders counted; nothing is rendered.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class ReflectionProbe : Behaviour
    {
        [NonSerialized] int m_RenderCount;

        public ReflectionProbeMode mode { get; set; } = ReflectionProbeMode.Baked;
        public ReflectionProbeRefreshMode refreshMode { get; set; } = ReflectionProbeRefreshMode.OnAwake;
        public ReflectionProbeTimeSlicingMode timeSlicingMode { get; set; } = ReflectionProbeTimeSlicingMode.AllFacesAtOnce;
        public Vector3 size { get; set; } = new Vector3(10f, 10f, 10f);
        public float intensity { get; set; } = 1f;
        public int resolution { get; set; } = 128;

        /// <summary>How many renders were asked for (for the host and tests).</summary>
        public int renderCount { get { return m_RenderCount; } }

        /// <summary>Asks for a render and returns its id; it is finished at once here.</summary>
        public int RenderProbe() { return ++m_RenderCount; }

        public bool IsFinishedRendering(int renderId) { return true; }
    }
}
