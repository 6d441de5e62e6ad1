// Stand-in for the Unity engine: Collision, the argument of OnCollisionEnter/Exit.
using System;

namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_Collider;
        readonly Rigidbody m_Rigidbody;
        readonly Vector3 m_RelativeVelocity;

        internal Collision(Collider other, Vector3 relativeVelocity)
        {
            m_Collider = other;
            m_Rigidbody = other.attachedRigidbody;
            m_RelativeVelocity = relativeVelocity;
        }

        /// <summary>The collider that was hit.</summary>
        public Collider collider { get { return m_Collider; } }
        /// <summary>The object hit: the rigidbody's object, or else the collider's.</summary>
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }

        [Obsolete("Use Collision.relativeVelocity instead.", false)]
        public Vector3 impactForceSum { get { return m_RelativeVelocity; } }
    }
}
