/*
 * Keeps a list of ObjectPool entries in a ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolList : ScriptableObject
{

    public List<ObjectPool> PoolList;
}
