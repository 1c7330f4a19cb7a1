using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具对象池: idle objects kept by prefab name.
/// </summary>
public class PoolManager : Single<PoolManager>
{
    Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

    /// <summary>
    /// Starts a race's pools; the objects of the last race went with its scene.
    /// </summary>
    public void InitAllPool()
    {
        pools.Clear();
    }

    Stack<GameObject> Pool(string name)
    {
        if (!pools.ContainsKey(name))
        {
            pools[name] = new Stack<GameObject>();
        }
        return pools[name];
    }

    /// <summary>
    /// Shows an idle object of that name, or a new one made from the prefab of that name.
    /// </summary>
    public GameObject GetObject(string name)
    {
        Stack<GameObject> pool = Pool(name);
        GameObject go = pool.Count > 0 ? pool.Pop() : Object.Instantiate(ResManager.Instance.LoadPrefab(name) as GameObject);
        go.name = name;
        go.SetActive(true);
        return go;
    }

    public void HideObject(GameObject go)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
            Pool(go.name).Push(go);
        }
    }
}
