// Stand-in for the Unity engine: the UnityEngine.Experimental.Director namespace, which a script names in a using
// but takes nothing from.
namespace UnityEngine.Experimental.Director
{
    internal static class DirectorPlaceholder
    {
    }
}
