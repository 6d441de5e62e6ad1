// Stand-in for the Unity engine: Instantiate's copy of an object tree with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            Host.Suspend();
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (placed) { clone.transform.position = position; clone.transform.rotation = rotation; }
                else if (parent == null) { clone.transform.position = source.transform.position; clone.transform.rotation = source.transform.rotation; }
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            }
            finally { Host.Resume(); }
            return original is GameObject ? clone : map[original];
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false, src.transform is RectTransform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.transform.CopyLocalFrom(src.transform);
            if (src.transform is RectTransform srt) CopyFields(srt, go.transform, typeof(RectTransform), map);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
                go.m_Components.Add(copy);
                Host.ComponentAdded(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneTree(child.m_GameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == null;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = CopyValue(f.GetValue(from), map, 0);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Element(CopyValue(a.GetValue(i), map, depth + 1)), i);
                    return copy;
                }
                case IList list when value.GetType().IsGenericType:
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Element(CopyValue(item, map, depth + 1)));
                    return copy;
                }
            }
            Type type = value.GetType();
            // Past depth 8 the value itself is returned, so the clone shares that object with the
            // original, whereas Unity's serializer goes no deeper than ten levels.
            if (type.IsPrimitive || type.IsEnum || depth > 8) return value;
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return value;
            if (!type.IsSerializable || type.Assembly == typeof(object).Assembly) return type.IsValueType ? value : Skip;
            object clone = type.IsValueType ? value : Activator.CreateInstance(type, true);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(clone, Element(CopyValue(f.GetValue(value), map, depth + 1)));
            return clone;
        }

        /// <summary>
        /// A skipped element becomes null, so an array or list of non-serializable class objects is
        /// copied as that many nulls, whereas Unity does not serialize such a field at all.
        /// </summary>
        static object Element(object v) { return v == Skip ? null : v; }
    }
}
