// Stand-in for the Unity engine: TrailRenderer, its settings kept as state; no trail is drawn.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        /// <summary>How long, in seconds, the tail lasts.</summary>
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float minVertexDistance { get; set; } = 0.1f;
        public bool autodestruct { get; set; }

        public void Clear() { }
    }
}
