using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension methods the panels use to find children by name, parent objects and read numbers.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// The first descendant with this name, searched level by level so the shallowest match wins;
    /// null if there is none. The object itself is not a candidate.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        return go.FindRecursively(name, false);
    }

    /// <summary>
    /// The component T on the descendant FindChild finds, or null when either is missing.
    /// </summary>
    public static T FindChild<T>(this GameObject go, string name) where T : Component
    {
        GameObject child = go.FindChild(name);
        return child == null ? null : child.GetComponent<T>();
    }

    public static T FindChild<T>(this Transform transform, string name) where T : Component
    {
        return transform.gameObject.FindChild<T>(name);
    }

    /// <summary>
    /// With isPath the name is a path below the object ("A/B/C", as Transform.Find takes it);
    /// otherwise it is a single name looked up at any depth, the shallowest match first.
    /// </summary>
    public static GameObject FindRecursively(this GameObject go, string name, bool isPath)
    {
        if (isPath)
        {
            Transform found = go.transform.Find(name);
            return found == null ? null : found.gameObject;
        }
        var level = new Queue<Transform>();
        level.Enqueue(go.transform);
        while (level.Count > 0)
        {
            Transform current = level.Dequeue();
            for (int i = 0; i < current.childCount; i++)
            {
                Transform child = current.GetChild(i);
                if (child.name == name)
                {
                    return child.gameObject;
                }
                level.Enqueue(child);
            }
        }
        return null;
    }

    /// <summary>
    /// Makes the transform a child of parent. The local position, rotation and scale are reset
    /// so it sits at the parent's origin, unless keepLocal is set, which keeps the local values
    /// it already had (a prefab's own offset and scale).
    /// </summary>
    public static void AttachTo(this Transform transform, Transform parent, bool keepLocal = false)
    {
        transform.SetParent(parent, false);
        if (!keepLocal)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// The object's component T, added first if it has none.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// The string as an int, 0 when it is not one (see UtilTools.IntParse).
    /// </summary>
    public static int IntParse(this string s)
    {
        return UtilTools.IntParse(s);
    }
}
