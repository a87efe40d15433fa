// Stand-in for UnityEngine.Object.Instantiate (engine not available here): copies what the engine would serialize.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
        static readonly object NotCopied = new object();

        static bool IsCoreBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform);

        /// <summary>Public or [SerializeField] instance fields of t and its bases (below the engine's own base classes).</summary>
        internal static FieldInfo[] SerializedFields(Type t)
        {
            if (serializedFields.TryGetValue(t, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var k = t; k != null && !IsCoreBase(k); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) list.Add(f);
            return serializedFields[t] = list.ToArray();
        }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // Objects other than GameObjects and components get a shallow memberwise copy
                // here, so reference fields stay shared; the engine copies them through
                // serialization.
                var copy = (Object)original.MemberwiseClone();
                copy.standInDestroyQueued = false;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
            clone.m_Name = src.m_Name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null) t.SetParentRaw(parent);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (parent == null || worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            StandIn.Engine.ActivateTree(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.m_Name, src.transform.GetType(), false);
            g.tag = src.tag; g.layer = src.layer; g.activeSelfRaw = src.activeSelf;
            map[src] = g;
            Transform st = src.transform, t = g.transform;
            map[st] = t;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            foreach (var c in src.components)
            {
                if (c is Transform || c.standInDestroyed) continue;
                var nc = g.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                map[c] = nc;
            }
            foreach (var child in st.children)
            {
                GameObject cg = CloneTree(child.go, map);
                cg.transform.SetParentRaw(t);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                object v = CopyValue(f.GetValue(from), map, depth);
                if (v != NotCopied) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate d:
                    Delegate res = null;
                    foreach (var inv in d.GetInvocationList())
                        res = Delegate.Combine(res, inv.Target is Object t && map.TryGetValue(t, out var nt)
                            ? Delegate.CreateDelegate(inv.GetType(), nt, inv.Method) : inv);
                    return res;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth); if (e != NotCopied) na.SetValue(e, i); }
                    return na;
            }
            Type type = v.GetType();
            if (type.IsValueType) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) { var ne = CopyValue(e, map, depth); nl.Add(ne == NotCopied ? null : ne); }
                return nl;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System") && depth < 10)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return NotCopied;
        }
    }
}
