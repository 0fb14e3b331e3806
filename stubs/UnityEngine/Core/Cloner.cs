// Stand-in for Unity's Instantiate: a deep copy of a GameObject and its children with their components'
// serialized fields, references inside the copy pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source.transform, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            var rt = root.transform;
            if (parent != null) rt.SetParent(parent, false);
            else if (source.transform.parent != null) { rt.position = source.transform.position; rt.rotation = source.transform.rotation; }
            if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            root.activeFlag = source.activeSelf;
            Engine.RefreshTree(rt);
            return map[original];
        }

        static GameObject CloneTree(Transform from, Dictionary<Object, Object> map)
        {
            var src = from.gameObject;
            var go = new GameObject(src.name, from is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.activeFlag = false;
            go.tag = src.tag;
            go.layer = src.layer;
            var t = go.transform;
            t.localPosition = from.localPosition;
            t.localRotation = from.localRotation;
            t.localScale = from.localScale;
            if (from is RectTransform a && t is RectTransform b)
            {
                b.sizeDelta = a.sizeDelta; b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.pivot = a.pivot;
            }
            map[src] = go;
            map[from] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour cb) ((Behaviour)copy).enabledFlag = cb.enabledFlag;
                Engine.Attach(go, copy);
                map[c] = copy;
            }
            foreach (var child in from.children)
            {
                var childGo = CloneTree(child, map);
                childGo.transform.SetParent(t, false);
                childGo.activeFlag = child.gameObject.activeFlag;
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) continue;
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(Fields))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !Serializable(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // Unity skips a list or array whose elements are themselves lists or arrays; this
            // check recurses instead, so nested lists and jagged arrays get copied.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            // Any struct outside the System namespaces passes here, unlike Unity, which copies a
            // custom struct only when it is marked [Serializable].
            return t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map, depth));
                    return newList;
            }
            var type = value.GetType();
            // Past ten nested levels the copy gets the very same instance, whereas Unity never
            // shares a plain serialized object between an original and its clone.
            if (type.IsPrimitive || type.IsEnum || depth >= 10) return value;
            // The copy is built from the value's runtime type, so a derived object in a base-typed
            // field stays derived; Unity's serializer keeps only the declared type.
            object result = type.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
