using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Race-scene component holding the object pools of poolList.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;
    public ObjectPoolList poolList;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Builds every pool: count inactive copies of its prefab under this object. Without a
    /// poolList there is nothing to build.
    /// </summary>
    public void InitAllPool()
    {
        if (poolList == null || poolList.PoolList == null)
        {
            return;
        }
        for (int i = 0; i < poolList.PoolList.Count; i++)
        {
            ObjectPool pool = poolList.PoolList[i];
            pool.objects = new List<GameObject>();
            for (int j = 0; j < pool.count; j++)
            {
                GameObject go = Instantiate(pool.prefab);
                go.name = pool.prefab.name;
                go.transform.SetParent(transform);
                go.SetActive(false);
                pool.objects.Add(go);
            }
        }
    }
}
