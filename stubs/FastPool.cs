// Small working replacement for the FastPool object-pool package: one pool per prefab, each
// handing out new instances of it.
using System.Collections.Generic;
using UnityEngine;

public class FastPool
{
    internal GameObject prefab;

    public GameObject FastInstantiate(Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject instance = Object.Instantiate(prefab);
        instance.transform.parent = parent;
        instance.transform.position = position;
        instance.transform.rotation = rotation;
        return instance;
    }
}

public static class FastPoolManager
{
    private static readonly Dictionary<GameObject, FastPool> pools = new Dictionary<GameObject, FastPool>();

    public static FastPool GetPool(GameObject prefab, bool createIfMissing)
    {
        if (!pools.TryGetValue(prefab, out FastPool pool) && createIfMissing)
        {
            pools[prefab] = pool = new FastPool { prefab = prefab };
        }
        return pool;
    }
}
