// Stand-in for UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every GameObject not yet destroyed, in creation order (prefabs included).</summary>
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfRaw = true;
        /// <summary>Kept across scene loads (DontDestroyOnLoad).</summary>
        internal bool standInKeep;
        /// <summary>A prefab made by the host (StandIn.Engine.NewPrefab): never awake, updated or found; only instantiated.</summary>
        internal bool standInAsset;

        /// <summary>
        /// Any string is kept here; Unity throws when a tag that is not defined is set.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        public GameObject(string name, params Type[] components) : this(name, components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform), true)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool awake)
        {
            m_Name = name;
            tr = (Transform)Activator.CreateInstance(transformType, true);
            tr.go = this;
            components.Add(tr);
            live.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => activeSelfRaw;
        /// <summary>Active itself and all parents (prefab assets aside).</summary>
        internal bool ActiveChain => activeSelfRaw && (tr.parentT == null || tr.parentT.go.ActiveChain);
        public bool activeInHierarchy => activeSelfRaw && (tr.parentT == null ? !standInAsset : tr.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            StandIn.Engine.ChangeActivation(this, () => activeSelfRaw = value);
        }

        internal Component AddComponentRaw(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // Replacing the Transform by a subtype (RectTransform), as the engine does.
                if (type.IsInstanceOfType(tr)) return tr;
                var nt = (Transform)Activator.CreateInstance(type, true);
                nt.go = this; nt.lp = tr.lp; nt.lr = tr.lr; nt.ls = tr.ls; nt.parentT = tr.parentT; nt.children.AddRange(tr.children);
                foreach (var ch in nt.children) ch.parentT = nt;
                if (tr.parentT != null) tr.parentT.children[tr.parentT.children.IndexOf(tr)] = nt;
                components[components.IndexOf(tr)] = nt;
                tr.standInDestroyed = true;
                return tr = nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            // RequireComponent and DisallowMultipleComponent are not honoured here; Unity adds the
            // required components and refuses a second disallowed one.
            var c = AddComponentRaw(type);
            if (c is MonoBehaviour mb && activeInHierarchy) StandIn.Engine.Activate(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.standInDestroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.standInDestroyed) return c; return null; }
        public T[] GetComponents<T>() => components.Where(c => !c.standInDestroyed).OfType<T>().ToArray();

        internal void Subtree(List<GameObject> list, bool includeInactive)
        {
            if (!includeInactive && !activeSelfRaw) return;
            list.Add(this);
            foreach (var ch in tr.children) ch.go.Subtree(list, includeInactive);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !ActiveChain) return new T[0];
            var gs = new List<GameObject>(); Subtree(gs, includeInactive);
            return gs.SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !ActiveChain) return default;
            var gs = new List<GameObject>(); Subtree(gs, includeInactive);
            foreach (var g in gs) { var t = g.GetComponent<T>(); if (t != null) return t; }
            return default;
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = tr; t != null; t = t.parentT)
                if (includeInactive || t.go.ActiveChain) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.standInDestroyed && StandIn.Engine.Send(mb, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver on {m_Name}!");
        }

        static IEnumerable<GameObject> Active() => live.ToArray().Where(g => !g.standInDestroyed && g.activeInHierarchy);

        /// <summary>An active object by name, or by path ("a/b/c"; a leading '/' means from a root).</summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains('/')) return Active().FirstOrDefault(g => g.m_Name == name);
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var g in Active())
            {
                if (g.m_Name != parts[0] || (fromRoot && g.tr.parentT != null)) continue;
                if (parts.Length == 1) return g;
                var t = g.tr.Find(parts[1]);
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null or an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Active().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g.tag == tag).ToArray();
    }
}
