// Stand-in for the Unity engine: Gizmos, editor drawing; the colour is kept, the draws do nothing.
namespace UnityEngine
{
    public sealed class Gizmos
    {
        Gizmos() { }

        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
