// Stand-in for the Unity engine: NavMeshAgent, which walks straight to its destination each frame, on the ground:
// it keeps its own height.
using System;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour, IEngineTick
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_Acceleration = 8f;
        [SerializeField] float m_AngularSpeed = 120f;
        [SerializeField] float m_StoppingDistance;

        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_HasPath;
        [NonSerialized] NavMeshPathStatus m_PathStatus = NavMeshPathStatus.PathComplete;

        NavMeshAgent() { }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        /// <summary>Kept as a setting; the agent here moves at full speed at once.</summary>
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }

        /// <summary>
        /// Any active, enabled agent counts as on the NavMesh in this stub, unlike Unity, which
        /// reports true only once the agent is placed on a baked NavMesh.
        /// </summary>
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public NavMeshPathStatus pathStatus { get { return m_PathStatus; } }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Placed("SetDestination")) return false;
            m_Destination = target;
            m_HasPath = true;
            // The path is complete at once in this stub, while Unity may take a few frames to
            // compute it, with pathPending true meanwhile.
            m_PathStatus = NavMeshPathStatus.PathComplete;
            return true;
        }

        /// <summary>A straight, complete path from the agent to the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!Placed("CalculatePath")) return false;
            path.SetStraight(transform.position, targetPosition);
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (!Placed("SetPath")) return false;
            if (path == null || path.m_Corners.Length == 0) { ResetPath(); return false; }
            m_Destination = path.m_Corners[path.m_Corners.Length - 1];
            m_HasPath = true;
            m_PathStatus = path.status;
            return true;
        }

        public void ResetPath() { m_HasPath = false; }

        bool Placed(string method)
        {
            if (isOnNavMesh) return true;
            Debug.LogError("\"" + method + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        void IEngineTick.Tick(float deltaTime)
        {
            if (!m_HasPath || deltaTime <= 0f) return;
            Transform t = transform;
            Vector3 pos = t.position, to = m_Destination - pos;
            to.y = 0f;
            float dist = to.magnitude;
            float travel = Math.Min(m_Speed * deltaTime, dist - m_StoppingDistance);
            if (travel <= 0f || dist < 1e-5f) return;
            Vector3 dir = to / dist;
            t.position = pos + dir * travel;
            t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(dir), m_AngularSpeed * deltaTime);
        }
    }
}
