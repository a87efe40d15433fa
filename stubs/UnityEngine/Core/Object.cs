// Stand-in for UnityEngine.Object (engine not available here): destroyed objects compare equal to null.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        internal string m_Name = "";
        /// <summary>True once the object is really destroyed (end of frame); then it equals null.</summary>
        internal bool standInDestroyed;
        internal bool standInDestroyQueued;

        public string name
        {
            get => this is Component c && c.go != null ? c.go.m_Name : m_Name;
            set { if (this is Component c && c.go != null) c.go.m_Name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) => (object)o == null || o.standInDestroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().Name})";

        public static void Destroy(Object obj) => StandIn.Engine.QueueDestroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.transform.root.go.standInKeep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var g in GameObject.live.ToArray())
            {
                if (g.standInDestroyed || !g.activeInHierarchy) continue;
                if (g is T gt) r.Add(gt);
                foreach (var c in g.components) if (c is T t && !c.standInDestroyed) r.Add(t);
            }
            return r.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);
    }
}
