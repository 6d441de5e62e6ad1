// Stand-in for the Unity engine: CharacterController, a capsule moved by Move; it stands on a flat ground height.
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [NonSerialized] bool m_IsGrounded;
        [NonSerialized] Vector3 m_Velocity;

        protected CharacterController() { }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        public bool isGrounded { get { return m_IsGrounded; } }
        public Vector3 velocity { get { return m_Velocity; } }

        /// <summary>Moves the transform by motion; its y never goes below the ground (y = 0), and reaching it is "grounded".</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!isLive)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Transform t = transform;
            Vector3 from = t.position, to = from + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (to.y <= 0f) { to.y = 0f; flags |= CollisionFlags.Below; }
            t.position = to;
            m_IsGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            m_Velocity = dt > 0f ? (to - from) / dt : Vector3.zero;
            return flags;
        }

        internal override PhysicsShape GetShape()
        {
            return PhysicsShape.Capsule(transform, m_Center, m_Radius, m_Height, 1);
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
}
