/*
 * Strikes its target once when enabled, then goes back to the bullet pool after lifeTime seconds.
 */
using UnityEngine;

public class SkillLightningController : MonoBehaviour
{
    public EnemyController enemyTarget;
    public int damage;

    public string poolItemName;
    public float lifeTime = 0.5f;
    float elapsedTime;

    void OnEnable()
    {
        // enemyTarget and damage must be set before activation, because damage is dealt only here.
        // The timer reset lets a pooled instance run its full lifetime again.
        elapsedTime = 0f;

        if (enemyTarget != null && !enemyTarget.isDead)
        {
            enemyTarget.TakeDamage(damage);
        }
    }

    void Update()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime > lifeTime)
        {
            BulletObjectPool.Instance.PushToPool(poolItemName, gameObject);
        }
    }
}
