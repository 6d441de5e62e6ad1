// Stand-in for the Unity engine: ParticleSystemRenderer, a Renderer whose material the scripts set; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
