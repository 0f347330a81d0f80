using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the revive points of the loaded map (the children of each "RevivePoints" object) and
/// answers where a fallen hero comes back.
/// </summary>
public class ReviveMgr : MonoBehaviour
{
    public static ReviveMgr instance;

    readonly List<Transform> points = new List<Transform>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// A level is one map: its points replace any earlier ones.
    /// </summary>
    public void AddLevelRevivePoints(Transform root)
    {
        points.Clear();
        AddPoints(root);
    }

    /// <summary>
    /// Endless chunks are chained: each chunk's points are added to the ones before.
    /// </summary>
    public void AddEndlessRevivePoints(Transform root)
    {
        AddPoints(root);
    }

    void AddPoints(Transform root)
    {
        if (root == null)
        {
            return;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            points.Add(root.GetChild(i));
        }
    }

    /// <summary>
    /// The nearest point at or behind pos along x. If every point lies ahead, the first point of
    /// the map; with no points at all, pos itself.
    /// </summary>
    public Vector3 GetRevivePoints(Vector3 pos)
    {
        Transform behind = null;
        Transform first = null;
        foreach (Transform point in points)
        {
            // Points of destroyed chunks are skipped.
            if (point == null)
            {
                continue;
            }
            float x = point.position.x;
            if (first == null || x < first.position.x)
            {
                first = point;
            }
            if (x <= pos.x && (behind == null || x > behind.position.x))
            {
                behind = point;
            }
        }
        if (behind != null)
        {
            return behind.position;
        }
        return first != null ? first.position : pos;
    }
}
