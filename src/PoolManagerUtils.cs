using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab instances, one per key. A pushed instance is made inactive and parked under
/// the pool's hidden holder object; popping takes the last parked one back, or instantiates the
/// prefab when none is left, and returns it active.
/// </summary>
public static class PoolManagerUtils
{
    public enum PoolKey
    {
        SkinRoot,
    }

    class Pool
    {
        public GameObject prefab;
        public bool worldPositionStays;
        public Transform holder;
        public readonly Stack<GameObject> idle = new Stack<GameObject>();
    }

    static readonly Dictionary<PoolKey, Pool> pools = new Dictionary<PoolKey, Pool>();

    /// <summary>
    /// Makes the pool for key from prefab, replacing (and destroying the parked instances of) any
    /// pool already under that key, since a panel opened again brings a new prefab.
    /// worldPositionStays is passed to SetParent when an instance is parked (false for interface
    /// elements, which keep their local layout).
    /// </summary>
    public static void CreatePrefabPool(PoolKey key, GameObject prefab, bool worldPositionStays)
    {
        Pool old;
        if (pools.TryGetValue(key, out old) && old.holder != null)
        {
            Object.Destroy(old.holder.gameObject);
        }
        var holder = new GameObject("[Pool " + key + "]");
        Object.DontDestroyOnLoad(holder);
        pools[key] = new Pool { prefab = prefab, worldPositionStays = worldPositionStays, holder = holder.transform };
    }

    /// <summary>
    /// An active instance from the pool; null (with an error) when no pool was made for key.
    /// </summary>
    public static GameObject PopPrefab(PoolKey key)
    {
        Pool pool;
        if (!pools.TryGetValue(key, out pool))
        {
            LogSystem.LogErrorFormat("no pool for {0}", key);
            return null;
        }
        while (pool.idle.Count > 0)
        {
            GameObject parked = pool.idle.Pop();
            // An instance destroyed while parked is dropped.
            if (parked != null)
            {
                parked.SetActive(true);
                return parked;
            }
        }
        GameObject made = Object.Instantiate(pool.prefab);
        made.SetActive(true);
        return made;
    }

    /// <summary>
    /// Parks go in the pool for later reuse; without a pool for key it is destroyed instead.
    /// </summary>
    public static void PushPrefab(PoolKey key, GameObject go)
    {
        Pool pool;
        if (!pools.TryGetValue(key, out pool) || pool.holder == null)
        {
            Object.Destroy(go);
            return;
        }
        if (pool.idle.Contains(go))
        {
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(pool.holder, pool.worldPositionStays);
        pool.idle.Push(go);
    }
}
