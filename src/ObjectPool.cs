using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of PoolManager: count inactive copies of prefab, kept in objects once
/// PoolManager.InitAllPool has built it.
/// </summary>
[System.Serializable]
public class ObjectPool
{
    public string name;
    public GameObject prefab;
    public int count;
    public List<GameObject> objects = new List<GameObject>();
}
