// Stand-in for the Unity engine: AudioClip, a named sound asset with a length; no samples are kept.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>The clip's duration in seconds. The host sets it; a blank clip lasts one second.</summary>
        public float length { get; set; } = 1f;

        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 1;
        public int samples { get { return (int)(length * frequency); } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                channels = channels,
                frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f,
            };
        }
    }
}
