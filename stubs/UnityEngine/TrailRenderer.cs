// Stand-in for the Unity engine: TrailRenderer, its settings kept as state; no trail is drawn.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        /// <summary>How long, in seconds, the tail lasts.</summary>
        public float time { get; set; } = 5f;
    }
}
