// Stand-in for Unity's Instantiate (outside code, not rebuilt): the whole hierarchy is cloned with every
// serialized field; references into the cloned hierarchy point at the clone, others stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = (Object)Serializer.NewInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject root = CreateTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            }
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            EnterScene(root);
            if (root.activeInHierarchy) Host.Activate(root);
            return (Object)map[original];
        }

        static GameObject CreateTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false, source.transform is RectTransform);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            go.transform.CopyLocal(source.transform);
            if (source.transform is RectTransform sr) ((RectTransform)go.transform).CopyRect(sr);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed) go.transform.AttachChild(CreateTree(child.gameObject, map).transform);
            }
            return go;
        }

        static void EnterScene(GameObject go)
        {
            go.inScene = true;
            Host.Register(go);
            foreach (Transform child in go.transform.children) EnterScene(child.gameObject);
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serializer.SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
            }
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map)
        {
            if (v == null || type.IsPrimitive || type.IsEnum || v is string) return v;
            if (v is Object o)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                Type et = v.GetType().GetGenericArguments()[0];
                foreach (object item in list) copy.Add(CopyValue(item, et, map));
                return copy;
            }
            if (type.IsValueType) return v;
            object clone = Serializer.NewInstance(v.GetType());
            CopyFields(v, clone, map);
            return clone;
        }
    }
}
