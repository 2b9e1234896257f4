using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances per prefab: Spawn wakes an inactive one (its OnEnable resets it) or makes a new
/// one; Despawn puts one back. Instances destroyed by a scene load are dropped.
/// </summary>
public static class SmartPool
{
    static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }
        pool.RemoveAll(obj => obj == null);
        foreach (GameObject obj in pool)
        {
            if (!obj.activeSelf)
            {
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject made = Object.Instantiate(prefab, position, rotation);
        pool.Add(made);
        return made;
    }

    public static void Despawn(GameObject obj)
    {
        obj.SetActive(false);
    }
}
