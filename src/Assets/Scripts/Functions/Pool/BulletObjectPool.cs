/*
 * Keeps one list of reusable objects per prefab name. An object's active state marks whether it is
 * in use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 이름별 풀: 등록된 프리팹(이름 = 풀 이름)의 비활성 복사본을 보관한다.
/// </summary>
public class BulletObjectPool : Singleton<BulletObjectPool>
{
    public List<GameObject> poolPrefabs;

    Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < poolPrefabs.Count; i++)
        {
            // Keyed by prefab name. Two prefabs with the same name leave only the later one, with
            // a fresh empty list.
            prefabs[poolPrefabs[i].name] = poolPrefabs[i];
            pools[poolPrefabs[i].name] = new List<GameObject>();
        }
    }

    public GameObject PopFromPool(string itemName)
    {
        // Unknown names throw KeyNotFoundException. The item is returned inactive, so the caller
        // must activate it after setting it up, or the next call hands out the same object.
        List<GameObject> pool = pools[itemName];
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeSelf)
            {
                return pool[i];
            }
        }

        GameObject item = Instantiate(prefabs[itemName]);
        item.SetActive(false);
        pool.Add(item);
        return item;
    }

    public void PushToPool(string itemName, GameObject item)
    {
        item.SetActive(false);

        // An object this pool did not create is added to the list on its first push.
        if (!pools[itemName].Contains(item))
        {
            pools[itemName].Add(item);
        }
    }
}
