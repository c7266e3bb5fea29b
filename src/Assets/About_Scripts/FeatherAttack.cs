/*
 * A feather homes on its target at speed units per second. It returns itself to the bullet pool
 * under poolItemName when it reaches the target, or as soon as the target is gone or inactive.
 */
using UnityEngine;

public class FeatherAttack : MonoBehaviour
{
    public int damage;
    public GameObject target;
    public string poolItemName;

    public float speed = 5f;

    void Update()
    {
        if (target == null || !target.activeInHierarchy)
        {
            Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, gameObject);
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

        // Exact equality works here, because MoveTowards lands exactly on the target once it is
        // within one step.
        if (transform.position == target.transform.position)
        {
            Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, gameObject);
        }
    }
}
