// Stand-in for the Unity engine: the world-space geometry of a collider (an oriented box, or a segment with a radius: sphere or capsule).
using System;

namespace UnityEngine
{
    internal struct PhysicsShape
    {
        public bool isBox;
        public Vector3 center;      // box centre, or the segment's midpoint
        public Quaternion rotation; // box orientation
        public Vector3 half;        // box half extents
        public Vector3 a, b;        // segment ends (equal for a sphere)
        public float radius;        // 0 for a box

        public static PhysicsShape Box(Vector3 center, Quaternion rotation, Vector3 half)
        {
            return new PhysicsShape { isBox = true, center = center, rotation = rotation, half = half, a = center, b = center };
        }

        public static PhysicsShape Segment(Vector3 a, Vector3 b, float radius)
        {
            return new PhysicsShape { a = a, b = b, radius = radius, center = (a + b) * 0.5f, rotation = Quaternion.identity };
        }

        /// <summary>A capsule of a transform: centre, radius and height in local space, along axis 0/1/2 (x/y/z).</summary>
        public static PhysicsShape Capsule(Transform t, Vector3 center, float radius, float height, int direction)
        {
            Vector3 s = t.lossyScale;
            int axis = Mathf.Clamp(direction, 0, 2);
            float along = Math.Abs(s[axis]);
            float across = Math.Max(Math.Abs(s[(axis + 1) % 3]), Math.Abs(s[(axis + 2) % 3]));
            float r = Math.Abs(radius) * across;
            float halfSegment = Math.Max(Math.Abs(height) * along * 0.5f - r, 0f);
            Vector3 local = Vector3.zero;
            local[axis] = 1f;
            Vector3 c = t.TransformPoint(center);
            Vector3 d = t.rotation * local * halfSegment;
            return Segment(c - d, c + d, r);
        }

        /// <summary>The nearest point of the box, or of the segment, to p.</summary>
        public Vector3 ClosestCore(Vector3 p)
        {
            if (isBox)
            {
                Vector3 l = Quaternion.Inverse(rotation) * (p - center);
                l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
                return center + rotation * l;
            }
            return ClosestOnSegment(a, b, p);
        }

        /// <summary>Distance from p to the surface; 0 inside.</summary>
        public float Distance(Vector3 p) { return Math.Max((p - ClosestCore(p)).magnitude - radius, 0f); }

        /// <summary>The furthest extent of the solid along direction n.</summary>
        public float Support(Vector3 n)
        {
            if (!isBox) return Math.Max(Vector3.Dot(a, n), Vector3.Dot(b, n)) + radius;
            return Vector3.Dot(center, n)
                + Math.Abs(Vector3.Dot(rotation * Vector3.right, n)) * half.x
                + Math.Abs(Vector3.Dot(rotation * Vector3.up, n)) * half.y
                + Math.Abs(Vector3.Dot(rotation * Vector3.forward, n)) * half.z;
        }

        public void GetBounds(out Vector3 min, out Vector3 max)
        {
            if (isBox)
            {
                Vector3 e = new Vector3(Support(Vector3.right), Support(Vector3.up), Support(Vector3.forward)) - center;
                min = center - e; max = center + e;
                return;
            }
            Vector3 r = new Vector3(radius, radius, radius);
            min = Vector3.Min(a, b) - r; max = Vector3.Max(a, b) + r;
        }

        /// <summary>
        /// Closest points of two shapes' cores by alternating projection (exact enough for convex cores);
        /// true when the solids touch or overlap (within eps).
        /// </summary>
        public static bool Touch(PhysicsShape x, PhysicsShape y, float eps, out Vector3 px, out Vector3 qy)
        {
            px = x.center;
            qy = y.ClosestCore(px);
            px = x.ClosestCore(qy);
            for (int i = 0; i < 24; i++)
            {
                Vector3 q2 = y.ClosestCore(px), p2 = x.ClosestCore(q2);
                bool done = (q2 - qy).sqrMagnitude < 1e-12f && (p2 - px).sqrMagnitude < 1e-12f;
                px = p2; qy = q2;
                if (done) break;
            }
            return (px - qy).magnitude <= x.radius + y.radius + eps;
        }

        /// <summary>
        /// Ray (unit direction) against the solid grown by 'inflate' (a sphere cast's radius). No hit when the
        /// origin starts inside, as in the engine.
        /// </summary>
        public bool Raycast(Vector3 o, Vector3 d, float inflate, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            if (isBox) return RayBox(o, d, inflate, ref t, ref normal);
            float r = radius + inflate;
            if ((o - ClosestOnSegment(a, b, o)).sqrMagnitude <= r * r) return false;
            float best = float.PositiveInfinity;
            Vector3 ba = b - a;
            float baba = Vector3.Dot(ba, ba);
            if (baba > 1e-10f)
            {
                Vector3 oa = o - a;
                float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
                float qa = baba - bard * bard;
                float qb = baba * Vector3.Dot(d, oa) - baoa * bard;
                float qc = baba * Vector3.Dot(oa, oa) - baoa * baoa - r * r * baba;
                float h = qb * qb - qa * qc;
                if (qa > 1e-10f && h >= 0f)
                {
                    float tt = (-qb - (float)Math.Sqrt(h)) / qa;
                    float along = baoa + tt * bard;
                    if (tt >= 0f && along > 0f && along < baba) best = tt;
                }
            }
            best = Math.Min(best, RaySphere(o, d, a, r));
            best = Math.Min(best, RaySphere(o, d, b, r));
            if (float.IsPositiveInfinity(best)) return false;
            t = best;
            Vector3 p = o + d * t;
            normal = (p - ClosestOnSegment(a, b, p)).normalized;
            return true;
        }

        bool RayBox(Vector3 o, Vector3 d, float inflate, ref float t, ref Vector3 normal)
        {
            Quaternion inv = Quaternion.Inverse(rotation);
            Vector3 lo = inv * (o - center), ld = inv * d;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                // A sphere cast against a box here tests a box grown by the radius on every axis,
                // so its edges and corners are square. Near those edges it can report a hit that
                // Unity's rounded sweep would miss or place further along.
                float h = half[i] + inflate;
                if (Math.Abs(ld[i]) < 1e-9f)
                {
                    if (Math.Abs(lo[i]) > h) return false;
                    continue;
                }
                float t1 = (-h - lo[i]) / ld[i], t2 = (h - lo[i]) / ld[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
            }
            if (axis < 0 || tmin > tmax || tmin < 0f) return false;
            Vector3 n = Vector3.zero;
            n[axis] = ld[axis] > 0f ? -1f : 1f;
            t = tmin;
            normal = rotation * n;
            return true;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), h = b * b - (Vector3.Dot(oc, oc) - r * r);
            if (h < 0f) return float.PositiveInfinity;
            float t = -b - (float)Math.Sqrt(h);
            return t >= 0f ? t : float.PositiveInfinity;
        }

        public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = Vector3.Dot(ab, ab);
            if (len < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
        }
    }
}
