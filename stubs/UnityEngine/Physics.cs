// Stand-in for the Unity engine: Physics, plain queries against the colliders and the fixed step of the bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        /// <summary>One fixed step (the host calls it after FixedUpdate): bodies move, then contacts are found.</summary>
        internal static void Step(float dt)
        {
            foreach (Object o in Host.FindObjects(typeof(Rigidbody), false)) ((Rigidbody)o).Integrate(dt);
            PhysicsContacts.Update();
        }

        // ---- Raycast ----

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out RaycastHit _);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // ---- Linecast ----

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Linecast(start, end, out RaycastHit _, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            return Cast(start, d, 0f, d.magnitude, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // ---- SphereCast ----

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
        }

        // ---- OverlapSphere ----

        /// <summary>Every collider touching or inside the sphere, nearest first.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var found = new List<KeyValuePair<Collider, float>>();
            foreach (Collider c in Colliders(layerMask, queryTriggerInteraction))
            {
                float d = c.GetShape().Distance(position);
                if (d <= radius) found.Add(new KeyValuePair<Collider, float>(c, d));
            }
            // The stub sorts the result by distance from the position, for example a collider at
            // 0.5 before one at 2; Unity gives no order for OverlapSphere results.
            return found.OrderBy(p => p.Value).Select(p => p.Key).ToArray();
        }

        // ---- shared ----

        /// <summary>The live colliders a query sees: enabled, on active objects, in the layer mask, triggers as asked.</summary>
        internal static IEnumerable<Collider> Colliders(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (Object o in Host.FindObjects(typeof(Collider), false))
            {
                var c = (Collider)o;
                if (!c.isLive || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !triggers)) continue;
                yield return c;
            }
        }

        /// <summary>The nearest hit of a ray (radius 0) or a sphere swept along it, within maxDistance.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float length = direction.magnitude;
            if (length < 1e-12f) return false;
            Vector3 d = direction / length;
            bool any = false;
            float best = maxDistance;
            foreach (Collider c in Colliders(layerMask, q))
            {
                if (!c.GetShape().Raycast(origin, d, radius, out float t, out Vector3 n) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit(c, origin + d * t - n * radius, t);
                any = true;
            }
            return any;
        }
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
}
