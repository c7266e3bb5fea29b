using UnityEngine;

public class BulletObjectPool : Singleton<BulletObjectPool>
{
    public GameObject PopFromPool(string itemName)
    {
        return null;
    }

    public void PushToPool(string itemName, GameObject item)
    {
    }
}
