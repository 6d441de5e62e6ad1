// Stand-in for the Unity engine: Collider, the base of the plain physics' shapes.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        protected Collider() { }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody on this object or the nearest one up the hierarchy.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>The world-space axis-aligned box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                GetShape().GetBounds(out Vector3 min, out Vector3 max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>The world-space shape; a plain collider is the object's unit box.</summary>
        internal virtual PhysicsShape GetShape()
        {
            return PhysicsShape.Box(transform.position, transform.rotation, Abs(transform.lossyScale) * 0.5f);
        }

        /// <summary>Enabled, on an active object, not destroyed: seen by queries and contacts.</summary>
        internal bool isLive { get { return !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }
}
