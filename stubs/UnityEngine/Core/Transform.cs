// Stand-in for UnityEngine.Transform (engine not available here): local position, rotation and scale composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        protected Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lr * Vector3.Scale(ls, p) + lp;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT || (p != null && p.IsChildOf(this))) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            StandIn.Engine.ChangeActivation(go, () =>
            {
                SetParentRaw(p);
                if (worldPositionStays)
                {
                    position = wp; rotation = wr;
                    Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                    ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
            });
        }
        internal void SetParentRaw(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        List<Transform> Siblings => parentT?.children;
        public int GetSiblingIndex()
        {
            if (parentT != null) return parentT.children.IndexOf(this);
            int i = 0;
            foreach (var g in GameObject.live) { if (g.tr == this) return i; if (g.tr.parentT == null && !g.standInDestroyed) i++; }
            return 0;
        }
        public void SetSiblingIndex(int index)
        {
            // An object with no parent is left where it is in this stub, while Unity moves it
            // among the scene's root objects.
            var s = Siblings; if (s == null) return;
            s.Remove(this);
            s.Insert(index < 0 ? 0 : index > s.Count ? s.Count : index, this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>A child by name or path ("a/b"), inactive children too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.go.m_Name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

        public void Translate(Vector3 v, Space space) => position += space == Space.Self ? TransformDirection(v) : v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space space)
        {
            if (space == Space.Self) lr = lr * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
    }
}
