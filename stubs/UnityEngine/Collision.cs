// Stand-in for the Unity engine: Collision and ContactPoint, the argument of OnCollisionEnter/Exit.
using System;

namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_Collider;
        readonly Rigidbody m_Rigidbody;
        readonly Vector3 m_RelativeVelocity;
        readonly ContactPoint[] m_Contacts;

        public Collision() { m_Contacts = new ContactPoint[0]; }

        internal Collision(Collider self, Collider other, Vector3 relativeVelocity, Vector3 point, Vector3 normal)
        {
            m_Collider = other;
            m_Rigidbody = other.attachedRigidbody;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = new[] { new ContactPoint(point, normal, self, other) };
        }

        internal Collision(Collider other, Vector3 relativeVelocity)
        {
            m_Collider = other;
            m_Rigidbody = other.attachedRigidbody;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = new ContactPoint[0];
        }

        /// <summary>The collider that was hit.</summary>
        public Collider collider { get { return m_Collider; } }
        /// <summary>The Rigidbody that was hit, or null.</summary>
        public Rigidbody rigidbody { get { return m_Rigidbody; } }
        /// <summary>The object hit: the rigidbody's object, or else the collider's.</summary>
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
        public int contactCount { get { return m_Contacts.Length; } }
        public ContactPoint GetContact(int index) { return m_Contacts[index]; }

        [Obsolete("Use Collision.relativeVelocity instead.", false)]
        public Vector3 impactForceSum { get { return m_RelativeVelocity; } }
    }

    public struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        Collider m_ThisCollider;
        Collider m_OtherCollider;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            m_Point = point; m_Normal = normal; m_ThisCollider = thisCollider; m_OtherCollider = otherCollider;
        }

        public Vector3 point { get { return m_Point; } }
        /// <summary>Points from the other collider towards this one.</summary>
        public Vector3 normal { get { return m_Normal; } }
        public Collider thisCollider { get { return m_ThisCollider; } }
        public Collider otherCollider { get { return m_OtherCollider; } }
        public float separation { get { return 0f; } }
    }
}
