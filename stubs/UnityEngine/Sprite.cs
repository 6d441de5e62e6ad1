// Stand-in for the Unity engine: Sprite, a named image asset.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }
    }
}
