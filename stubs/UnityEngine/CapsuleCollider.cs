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

        internal override PhysicsShape GetShape()
        {
            return PhysicsShape.Capsule(transform, m_Center, m_Radius, m_Height, m_Direction);
        }
    }
}
