// Stand-in for the Unity engine: AudioClip, a named sound asset with a length; no samples are kept.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>The clip's duration in seconds. The host sets it; a blank clip lasts one second.</summary>
        public float length { get; set; } = 1f;
    }
}
