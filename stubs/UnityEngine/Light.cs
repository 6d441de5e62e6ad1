// Stand-in for the Unity engine: Light, kept as settings; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
    }
}
