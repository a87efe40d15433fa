// Stand-in engine: 2D trigger detection and shared geometry helpers (part of the stand-in, not of the engine API).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandIn
{
    public static partial class Engine
    {
        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) a, (Collider2D, Collider2D) b) => ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
            public int GetHashCode((Collider2D, Collider2D) p) => RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
        }

        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>(new PairComparer());

        internal static bool IsActiveAndEnabled(Behaviour b) => b != null && b.isActiveAndEnabled;

        /// <summary>Enabled colliders on active objects.</summary>
        internal static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (IsActiveAndEnabled(c)) list.Add(c);
            return list;
        }

        /// <summary>Sends OnTriggerEnter2D once to both sides when a pair begins to overlap (one a trigger, one with a Rigidbody2D).</summary>
        static partial void StepPhysics()
        {
            // This runs once per frame, after Update. Unity steps 2D physics with each FixedUpdate
            // by default.
            List<Collider2D> cs = LiveColliders();
            var bodies = new Dictionary<Collider2D, Rigidbody2D>(ReferenceEqualityComparer.Instance as IEqualityComparer<Collider2D>);
            foreach (Collider2D c in cs) bodies[c] = c.attachedRigidbody;
            var now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider2D a = cs[i], b = cs[j];
                    Rigidbody2D ra = bodies[a], rb = bodies[b];
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) continue;
                    if (Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!overlapping.Contains((a, b)) && !overlapping.Contains((b, a))) entered.Add((a, b));
                }
            overlapping = now;
            // Only OnTriggerEnter2D is sent here. This step sends no OnTriggerStay2D or
            // OnTriggerExit2D, unlike Unity, which sends them while pairs overlap and once they
            // part.
            foreach (var (a, b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        static void SendTrigger(Collider2D self, Collider2D other)
        {
            if (self == null || other == null) return;
            self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
        }

        static partial void ResetPhysics() { overlapping.Clear(); Physics2D.ignoredPairs.Clear(); }
    }
}
