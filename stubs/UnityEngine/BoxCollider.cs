// Stand-in for the Unity engine: BoxCollider, an oriented box in world space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        protected BoxCollider() { }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override PhysicsShape GetShape()
        {
            Transform t = transform;
            return PhysicsShape.Box(t.TransformPoint(m_Center), t.rotation, Abs(Vector3.Scale(t.lossyScale, m_Size)) * 0.5f);
        }
    }
}
