// Stand-in for UnityEngine.Physics2D and RaycastHit2D (engine not available here).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        /// <summary>The attached Rigidbody2D's transform where the collider has one, else the collider's.</summary>
        public Transform transform => collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // The project's layer collision matrix: pairs of layers whose colliders never meet.
        internal static readonly HashSet<int> ignoredPairs = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
            if (ignore) ignoredPairs.Add(key); else ignoredPairs.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignoredPairs.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>Every enabled collider on an active object in the mask that the ray meets, nearest first.
        /// A zero direction or distance tests the point only.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            if (d == Vector2.zero) distance = 0f;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Engine.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Cast(origin, d, distance);
                if (t >= 0f) hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + d * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
