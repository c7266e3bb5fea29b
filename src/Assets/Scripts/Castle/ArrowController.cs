/*
 * An arrow follows its enemy's live position while the enemy is active and alive, and otherwise
 * flies on to the last known position. On arrival it deals damage only if the enemy still exists
 * and is not dead, then goes back to the pool.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public Vector3 targetPosition;
    public EnemyController enemyTarget;
    public int damage;

    public string poolItemName;
    public float speed = 10f;

    void Update()
    {
        if (enemyTarget != null && enemyTarget.gameObject.activeSelf && !enemyTarget.isDead)
        {
            targetPosition = enemyTarget.transform.position;
        }

        transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

        if (transform.position == targetPosition)
        {
            if (enemyTarget != null && !enemyTarget.isDead)
            {
                enemyTarget.TakeDamage(damage);
            }
            BulletObjectPool.Instance.PushToPool(poolItemName, gameObject);
        }
    }
}
