using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts a loop scroll list from callbacks: it is the list's prefab source and data source.
/// </summary>
public class LoopScrollManager : LoopScrollPrefabSource, LoopScrollDataSource
{
    readonly Action<GameObject, int> onItem;
    readonly Action<Transform, int> onRecycle;
    readonly Func<GameObject> getItem;
    readonly GameObject prefab;

    LoopScrollManager(Action<GameObject, int> onItem, Action<Transform, int> onRecycle, Func<GameObject> getItem, GameObject prefab)
    {
        this.onItem = onItem;
        this.onRecycle = onRecycle;
        this.getItem = getItem;
        this.prefab = prefab;
    }

    /// <summary>
    /// Shows count cells in scroll from the cell at startIndex. A cell object comes from getItem
    /// (or is a copy of prefab without one), onItem fills it for its index, and onRecycle takes it
    /// back when it leaves the view (without one it is destroyed). Replaces the callbacks of an
    /// earlier Start on the same scroll.
    /// </summary>
    public static void Start(LoopScrollRect scroll, int count, Action<GameObject, int> onItem, Action<Transform, int> onRecycle, Func<GameObject> getItem, GameObject prefab, int startIndex)
    {
        var manager = new LoopScrollManager(onItem, onRecycle, getItem, prefab);
        scroll.prefabSource = manager;
        scroll.dataSource = manager;
        scroll.totalCount = count;
        scroll.RefillCells(startIndex);
    }

    public GameObject GetObject(int index)
    {
        return getItem != null ? getItem() : UnityEngine.Object.Instantiate(prefab);
    }

    public void ReturnObject(Transform trans, int index)
    {
        if (onRecycle != null)
        {
            onRecycle(trans, index);
        }
        else
        {
            UnityEngine.Object.Destroy(trans.gameObject);
        }
    }

    public void ProvideData(Transform transform, int idx)
    {
        if (onItem != null)
        {
            onItem(transform.gameObject, idx);
        }
    }
}
