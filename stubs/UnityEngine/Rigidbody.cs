// Stand-in for the Unity engine: Rigidbody, a body moved by velocity, forces and gravity in each fixed step.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] RigidbodyConstraints m_Constraints;
        [SerializeField] Vector3 m_CenterOfMass = Vector3.zero;
        [SerializeField] CollisionDetectionMode m_CollisionDetection;
        [SerializeField] RigidbodyInterpolation m_Interpolation;
        [SerializeField] float m_MaxAngularVelocity = 7f;

        [NonSerialized] Vector3 m_Velocity, m_AngularVelocity;
        // Pending changes from AddForce/AddTorque, applied at the next step.
        [NonSerialized] Vector3 m_Acceleration, m_VelocityChange, m_AngularAcceleration, m_AngularVelocityChange;

        protected Rigidbody() { }

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        /// <summary>
        /// Unlike Unity, mass has no setter here, so it stays at its serialized value (1 unless set
        /// in data), and every Force or Impulse is divided by that.
        /// </summary>
        public float mass { get { return m_Mass; } }
        public float drag { get { return m_Drag; } set { m_Drag = Math.Max(value, 0f); } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = Math.Max(value, 0f); } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        /// <summary>
        /// The collision detection mode and the interpolation are only stored: Integrate never
        /// reads them, while in Unity they change how the body is stepped and shown.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode { get { return m_CollisionDetection; } set { m_CollisionDetection = value; } }
        public RigidbodyInterpolation interpolation { get { return m_Interpolation; } set { m_Interpolation = value; } }

        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) m_Constraints |= RigidbodyConstraints.FreezeRotation;
                else m_Constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        /// <summary>In the object's local space (not computed from the colliders here: zero unless set).</summary>
        public Vector3 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }
        public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * m_CenterOfMass; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(force, mode, ref m_Acceleration, ref m_VelocityChange); }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

        /// <summary>Torque about the centre of mass; the inertia is taken as the mass about every axis.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(torque, mode, ref m_AngularAcceleration, ref m_AngularVelocityChange); }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        /// <summary>
        /// Pushes away from the explosion, falling off linearly to nothing at explosionRadius (0: no limit);
        /// upwardsModifier lowers the apparent centre of the explosion so the push also lifts.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 body = worldCenterOfMass;
            float distance = (body - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            Vector3 dir = body - (explosionPosition - Vector3.up * upwardsModifier);
            dir = dir.sqrMagnitude > 1e-12f ? dir.normalized : Vector3.up;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(dir * (explosionForce * falloff), mode);
        }

        /// <summary>A pending force or torque by its mode: a rate (Force, Acceleration) or a change at once (Impulse, VelocityChange), per unit mass or not.</summary>
        void Add(Vector3 f, ForceMode mode, ref Vector3 rate, ref Vector3 change)
        {
            switch (mode)
            {
                case ForceMode.Force: rate += f / m_Mass; break;
                case ForceMode.Acceleration: rate += f; break;
                case ForceMode.Impulse: change += f / m_Mass; break;
                default: change += f; break;
            }
        }

        /// <summary>One fixed step: pending forces, gravity, drag, constraints, then the move.</summary>
        internal void Integrate(float dt)
        {
            Vector3 accel = m_Acceleration, dv = m_VelocityChange, angAccel = m_AngularAcceleration, dw = m_AngularVelocityChange;
            m_Acceleration = m_VelocityChange = m_AngularAcceleration = m_AngularVelocityChange = Vector3.zero;
            if (m_IsKinematic) return;

            Vector3 v = m_Velocity + dv + (accel + (m_UseGravity ? Physics.gravity : Vector3.zero)) * dt;
            Vector3 w = m_AngularVelocity + dw + angAccel * dt;
            v *= Mathf.Clamp01(1f - m_Drag * dt);
            w *= Mathf.Clamp01(1f - m_AngularDrag * dt);
            if (w.magnitude > m_MaxAngularVelocity) w = w.normalized * m_MaxAngularVelocity;
            RigidbodyConstraints c = m_Constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            m_Velocity = v;
            m_AngularVelocity = w;

            Transform t = transform;
            // The body moves straight by v*dt with no collision test, so it passes through
            // colliders, unlike Unity, whose physics stops it at them and sends collision events.
            if (v.sqrMagnitude > 0f) t.position += v * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) t.rotation = Quaternion.AngleAxis(angle, w.normalized) * t.rotation;
        }
    }
}
