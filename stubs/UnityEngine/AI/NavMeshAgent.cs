// Stand-in for the Unity engine: NavMeshAgent, which walks straight to its destination each frame.
using System;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour, IEngineTick
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_Acceleration = 8f;
        [SerializeField] float m_AngularSpeed = 120f;
        [SerializeField] float m_StoppingDistance;
        [SerializeField] bool m_UpdateRotation = true;

        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_HasPath, m_IsStopped;
        [NonSerialized] Vector3 m_Velocity;
        [NonSerialized] NavMeshPathStatus m_PathStatus = NavMeshPathStatus.PathComplete;

        NavMeshAgent() { }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        /// <summary>Kept as a setting; the agent here moves at full speed at once.</summary>
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        /// <summary>Degrees per second the agent turns towards its motion.</summary>
        public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public bool updateRotation { get { return m_UpdateRotation; } set { m_UpdateRotation = value; } }

        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public bool hasPath { get { return m_HasPath; } }
        public bool pathPending { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return m_PathStatus; } }
        public bool isStopped { get { return m_IsStopped; } set { m_IsStopped = value; } }
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>Straight-line distance left to the destination (0 without a path).</summary>
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public NavMeshPath path
        {
            get
            {
                var p = new NavMeshPath();
                if (m_HasPath) { p.SetStraight(transform.position, m_Destination); p.m_Status = m_PathStatus; }
                return p;
            }
            set { SetPath(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Placed("SetDestination")) return false;
            m_Destination = target;
            m_HasPath = true;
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

        public void ResetPath()
        {
            m_HasPath = false;
            m_Velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        bool Placed(string method)
        {
            if (isOnNavMesh) return true;
            Debug.LogError("\"" + method + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        void IEngineTick.Tick(float deltaTime)
        {
            m_Velocity = Vector3.zero;
            if (!m_HasPath || m_IsStopped || deltaTime <= 0f) return;
            Transform t = transform;
            Vector3 pos = t.position, to = m_Destination - pos;
            float dist = to.magnitude;
            float travel = Math.Min(m_Speed * deltaTime, dist - m_StoppingDistance);
            if (travel <= 0f || dist < 1e-5f) return;
            Vector3 dir = to / dist;
            t.position = pos + dir * travel;
            m_Velocity = dir * (travel / deltaTime);
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (m_UpdateRotation && flat.sqrMagnitude > 1e-8f)
                t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * deltaTime);
        }
    }
}
