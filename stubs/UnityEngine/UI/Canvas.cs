// Stand-in for the Unity engine: Canvas, the root of a UI tree (enabled flag only; nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
