// Stand-in for the Unity engine: CapsuleCollider, a capsule along the object's x, y or z axis.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] int m_Direction = 1;

        protected CapsuleCollider() { }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        /// <summary>The capsule's axis: 0 = x, 1 = y, 2 = z.</summary>
        public int direction { get { return m_Direction; } set { m_Direction = value; } }

        internal override PhysicsShape GetShape()
        {
            return PhysicsShape.Capsule(transform, m_Center, m_Radius, m_Height, m_Direction);
        }
    }
}
