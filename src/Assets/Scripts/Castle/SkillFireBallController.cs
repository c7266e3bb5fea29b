/*
 * A homing fireball that chases its enemy each frame, damages it on contact and returns to the
 * bullet pool; it also returns early if the target dies or disappears.
 */
using UnityEngine;

public class SkillFireBallController : MonoBehaviour
{
    public EnemyController enemyTarget;
    public int damage;
    public string poolItemName;

    public float speed = 6f;

    void Update()
    {
        if (enemyTarget == null || !enemyTarget.gameObject.activeSelf || enemyTarget.isDead)
        {
            BulletObjectPool.Instance.PushToPool(poolItemName, gameObject);
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, enemyTarget.transform.position, speed * Time.deltaTime);

        // MoveTowards lands exactly on the target once it is within one step, so this test becomes
        // true.
        if (transform.position == enemyTarget.transform.position)
        {
            enemyTarget.TakeDamage(damage);
            BulletObjectPool.Instance.PushToPool(poolItemName, gameObject);
        }
    }
}
