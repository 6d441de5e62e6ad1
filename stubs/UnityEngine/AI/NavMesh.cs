// Stand-in for the Unity engine: NavMesh and NavMeshHit (everywhere counts as on the mesh).
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public const int AllAreas = ~0;

        /// <summary>The point itself is always on the mesh here.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }
}
