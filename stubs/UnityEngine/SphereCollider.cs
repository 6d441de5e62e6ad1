// Stand-in for the Unity engine: SphereCollider, a sphere in world space (radius scaled by the largest axis).
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;

        protected SphereCollider() { }

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override PhysicsShape GetShape()
        {
            Transform t = transform;
            Vector3 s = Abs(t.lossyScale);
            Vector3 c = t.TransformPoint(m_Center);
            return PhysicsShape.Segment(c, c, Math.Abs(m_Radius) * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }
}
