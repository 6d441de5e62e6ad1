// Stand-in for the Unity engine: Flare, a lens-flare asset referenced by lights; nothing is drawn.
namespace UnityEngine
{
    public sealed class Flare : Object
    {
    }
}
