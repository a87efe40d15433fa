// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D and Rigidbody2D (engine not available here).
using StandIn;

namespace UnityEngine
{
    /// <summary>Axis-aligned 2D shape at the transform's position (rotation is ignored).</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>World centre (x, y of the offset scaled by the object's world scale; z of the transform).</summary>
        internal Vector3 Center
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                return new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z);
            }
        }

        public abstract Bounds bounds { get; }

        /// <summary>Distance along the ray (origin, unit dir) to the shape, or -1 when missed within maxDistance.</summary>
        internal virtual float Cast(Vector2 o, Vector2 d, float maxDistance)
        {
            Bounds b = bounds;
            float tMin = 0f, tMax = maxDistance;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y;
                float lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
                if (System.Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return -1f; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tMin) tMin = t1;
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return -1f;
            }
            return tMin;
        }

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D c)
            {
                float r = a.WorldRadius + c.WorldRadius;
                return ((Vector2)a.Center - (Vector2)c.Center).sqrMagnitude < r * r;
            }
            if (this is CircleCollider2D || other is CircleCollider2D)
            {
                CircleCollider2D circle = this as CircleCollider2D ?? (CircleCollider2D)other;
                Bounds b = (circle == this ? other : this).bounds;
                Vector2 p = circle.Center;
                float dx = p.x - Mathf.Clamp(p.x, b.min.x, b.max.x), dy = p.y - Mathf.Clamp(p.y, b.min.y, b.max.y);
                return dx * dx + dy * dy < circle.WorldRadius * circle.WorldRadius;
            }
            Bounds x = bounds, y = other.bounds;
            return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(Center, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y)); }
        }

        public override Bounds bounds => new Bounds(Center, new Vector3(2f * WorldRadius, 2f * WorldRadius, 0f));

        internal override float Cast(Vector2 o, Vector2 d, float maxDistance)
        {
            Vector2 m = o - (Vector2)Center;
            float r = WorldRadius, c = Vector2.Dot(m, m) - r * r;
            if (c <= 0f) return 0f;
            float b = Vector2.Dot(m, d), disc = b * b - c;
            if (d == Vector2.zero || b > 0f || disc < 0f) return -1f;
            float t = -b - (float)System.Math.Sqrt(disc);
            return t <= maxDistance ? t : -1f;
        }
    }

    /// <summary>Marks an object as a physics body; nothing is simulated (it only enables trigger messages).</summary>
    public class Rigidbody2D : Component
    {
    }
}
