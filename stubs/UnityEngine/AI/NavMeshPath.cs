// Stand-in for the Unity engine: NavMeshPath and NavMeshPathStatus (paths here are straight lines).
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        internal NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;

        public NavMeshPath() { }

        public NavMeshPathStatus status { get { return m_Status; } }

        internal void SetStraight(Vector3 from, Vector3 to)
        {
            m_Corners = new[] { from, to };
            m_Status = NavMeshPathStatus.PathComplete;
        }
    }
}
