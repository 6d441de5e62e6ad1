// Stand-in for the Unity engine: ReflectionProbe, its refresh settings kept as state and renders counted; nothing is rendered.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class ReflectionProbe : Behaviour
    {
        [NonSerialized] int m_RenderCount;

        public ReflectionProbeRefreshMode refreshMode { get; set; } = ReflectionProbeRefreshMode.OnAwake;
        public ReflectionProbeTimeSlicingMode timeSlicingMode { get; set; } = ReflectionProbeTimeSlicingMode.AllFacesAtOnce;

        /// <summary>Asks for a render and returns its id; it is finished at once here.</summary>
        public int RenderProbe() { return ++m_RenderCount; }
    }
}
