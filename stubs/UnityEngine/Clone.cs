// Stand-in for Unity's Instantiate: copies a GameObject tree with its components and their field
// values, pointing references to objects inside the copied tree at their copies, then wakes the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Clone
    {
        internal static Transform TransformOf(Object o) { return (o as GameObject)?.transform ?? (o as Component)?.transform; }

        internal static Object Copy(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // An object that is neither a GameObject nor a Component comes back blank, with
                // only its name set; Unity copies its serialized fields into the clone.
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = null;
            foreach (var src in srcRoot.Descendants(true).ToList())
            {
                var dst = new GameObject(src == srcRoot ? src.name + "(Clone)" : src.name);
                if (!src.activeSelf) dst.SetActive(false);
                map[src] = dst;
                map[src.transform] = dst.transform;
                pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
                foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = dst;
                    dst.components.Add(copy);
                    map[c] = copy;
                    pairs.Add(new KeyValuePair<Component, Component>(c, copy));
                }
                if (src == srcRoot) root = dst;
                else dst.transform.SetParent((Transform)map[src.transform.parent], false);
            }
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            root.transform.SetParent(parent, false);
            if (worldPositionStays || parent == null) root.transform.position = srcRoot.transform.position;
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return map[original];
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Clone).Assembly;
            foreach (var f in Fields(src.GetType(), engine))
            {
                var ft = f.FieldType;
                if (engine && !(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
                f.SetValue(dst, Value(f.GetValue(src), ft, map));
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type, bool engine)
        {
            if (!engine) return Engine.SerializedFields(type);
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsNotSerialized && !f.IsInitOnly));
            return list;
        }

        static object Value(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (v is string || type.IsValueType) return v;
            if (v is Array arr)
            {
                var et = arr.GetType().GetElementType();
                var copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Value(arr.GetValue(i), et, map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var et = v.GetType().GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(Value(item, et, map));
                return copy;
            }
            if (Engine.IsSerializableClass(v.GetType()))
            {
                var copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, map);
                return copy;
            }
            return null;
        }
    }
}
