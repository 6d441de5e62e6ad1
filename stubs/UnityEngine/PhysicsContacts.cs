// Stand-in for the Unity engine: the contact pass of the plain physics (trigger and collision enter/exit, a minimal push-out).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsContacts
    {
        const float ContactOffset = 1e-3f;

        /// <summary>Two colliders, ordered by instance id, compared by reference (destroyed objects stay distinct).</summary>
        struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider x, Collider y)
            {
                if (x.GetInstanceID() <= y.GetInstanceID()) { a = x; b = y; } else { a = y; b = x; }
            }
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override bool Equals(object o) { return o is Pair p && Equals(p); }
            public override int GetHashCode() { return a.GetInstanceID() * 397 ^ b.GetInstanceID(); }
        }

        sealed class Entry
        {
            public Collider collider;
            public PhysicsShape shape;
            public Vector3 min, max;
            public Rigidbody body;
            public bool hasBody, dynamic, isStatic;

            public Vector3 velocity { get { return Velocity(collider); } }
        }

        struct Contact
        {
            public bool trigger;
            public Collider self, other;
            public Vector3 relativeVelocity;
        }

        /// <summary>Pairs touching after the last step; the value says whether it is a trigger pair.</summary>
        static Dictionary<Pair, bool> s_Touching = new Dictionary<Pair, bool>();

        internal static void Update()
        {
            var entries = new List<Entry>();
            foreach (Object o in Host.FindObjects(typeof(Collider), false))
            {
                var c = (Collider)o;
                if (!c.isLive) continue;
                var e = new Entry { collider = c, shape = c.GetShape(), body = c.attachedRigidbody };
                e.hasBody = e.body != null || c is CharacterController;
                e.dynamic = e.body != null && !e.body.isKinematic;
                e.isStatic = !e.hasBody && !c.isTrigger;
                e.shape.GetBounds(out e.min, out e.max);
                entries.Add(e);
            }

            var now = new Dictionary<Pair, bool>();
            var enters = new List<Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry A = entries[i];
                if (!A.hasBody) continue;
                for (int j = 0; j < entries.Count; j++)
                {
                    Entry B = entries[j];
                    if (j == i || (B.hasBody && j < i) || (A.body != null && A.body == B.body)) continue;
                    bool trigger = A.collider.isTrigger || B.collider.isTrigger;
                    if (!trigger && !A.dynamic && !B.dynamic) continue;
                    if (!BoundsOverlap(A, B)) continue;
                    if (!PhysicsShape.Touch(A.shape, B.shape, ContactOffset, out Vector3 pa, out Vector3 pb)) continue;

                    var key = new Pair(A.collider, B.collider);
                    now[key] = trigger;
                    if (!s_Touching.ContainsKey(key))
                        enters.Add(new Contact { trigger = trigger, self = A.collider, other = B.collider, relativeVelocity = B.velocity - A.velocity });
                    if (trigger) continue;
                    // Only a dynamic body against a static collider is pushed apart in this stub.
                    // Dynamic against dynamic, and dynamic against kinematic, get the enter and
                    // exit messages but no response, unlike Unity, which resolves those contacts
                    // as well.
                    if (A.dynamic && B.isStatic) PushOut(A, B, pa, pb);
                    else if (B.dynamic && A.isStatic) PushOut(B, A, pb, pa);
                }
            }

            var exits = new List<KeyValuePair<Pair, bool>>();
            foreach (var kv in s_Touching)
                if (!now.ContainsKey(kv.Key) && kv.Key.a.isLive && kv.Key.b.isLive) exits.Add(kv);
            s_Touching = now;

            foreach (var kv in exits)
            {
                Collider a = kv.Key.a, b = kv.Key.b;
                if (kv.Value)
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
                else
                {
                    Vector3 rv = Velocity(b) - Velocity(a);
                    Send(a, "OnCollisionExit", new Collision(b, rv));
                    Send(b, "OnCollisionExit", new Collision(a, -rv));
                }
            }
            foreach (Contact c in enters)
            {
                if (c.trigger)
                {
                    Send(c.self, "OnTriggerEnter", c.other);
                    Send(c.other, "OnTriggerEnter", c.self);
                }
                else
                {
                    Send(c.self, "OnCollisionEnter", new Collision(c.other, c.relativeVelocity));
                    Send(c.other, "OnCollisionEnter", new Collision(c.self, -c.relativeVelocity));
                }
            }
        }

        /// <summary>The message to the collider's object, and to its rigidbody's object when that is another one.</summary>
        static void Send(Collider self, string message, object arg)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            Host.Deliver(go, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Host.Deliver(rb.gameObject, message, arg);
        }

        static Vector3 Velocity(Collider c)
        {
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null) return rb.velocity;
            return c is CharacterController cc ? cc.velocity : Vector3.zero;
        }

        static bool BoundsOverlap(Entry x, Entry y)
        {
            const float m = ContactOffset;
            return x.min.x <= y.max.x + m && y.min.x <= x.max.x + m
                && x.min.y <= y.max.y + m && y.min.y <= x.max.y + m
                && x.min.z <= y.max.z + m && y.min.z <= x.max.z + m;
        }

        /// <summary>The contact normal, pointing from 'other' towards 'self'; dist is the distance between the cores.</summary>
        static Vector3 Normal(Entry self, Entry other, Vector3 pSelf, Vector3 pOther, out float dist)
        {
            Vector3 d = pSelf - pOther;
            dist = d.magnitude;
            if (dist > 1e-5f) return d / dist;
            PhysicsShape o = other.shape;
            Vector3 c = self.shape.center;
            if (o.isBox)
            {
                // The face of the other box nearest to this shape's centre.
                Vector3 l = Quaternion.Inverse(o.rotation) * (c - o.center);
                int axis = 0;
                float least = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float inside = o.half[i] - Math.Abs(l[i]);
                    if (inside < least) { least = inside; axis = i; }
                }
                Vector3 n = Vector3.zero;
                n[axis] = l[axis] >= 0f ? 1f : -1f;
                return o.rotation * n;
            }
            Vector3 away = c - o.ClosestCore(c);
            return away.sqrMagnitude > 1e-10f ? away.normalized : Vector3.up;
        }

        /// <summary>A dynamic body's collider overlapping a static one: moved out along the normal, its velocity into it removed.</summary>
        static void PushOut(Entry dyn, Entry stat, Vector3 pDyn, Vector3 pStat)
        {
            Vector3 n = Normal(dyn, stat, pDyn, pStat, out float dist);
            float depth = dist > 1e-5f
                ? dyn.shape.radius + stat.shape.radius - dist
                : stat.shape.Support(n) + dyn.shape.Support(-n);
            Rigidbody rb = dyn.body;
            if (depth > 0f) rb.transform.position += n * depth;
            float vn = Vector3.Dot(rb.velocity, n);
            // In this stub only the velocity into the static collider is removed, so there is no
            // bounce and no friction, unlike Unity, which applies the colliders' physic materials.
            // For example, velocity (3, -4, 0) against an upward normal becomes (3, 0, 0).
            if (vn < 0f) rb.velocity -= n * vn;
        }
    }
}
