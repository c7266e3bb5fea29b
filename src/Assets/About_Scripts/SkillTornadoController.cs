/*
 * Moves a tornado left at speed units per second. It returns itself to the pool once it has been
 * active longer than lifeTime seconds.
 */
using UnityEngine;

public class SkillTornadoController : MonoBehaviour
{
    public int damage;

    public string poolItemName;
    public float speed = 2f;
    public float lifeTime = 3f;
    float elapsedTime;

    /// <summary>
    /// Resetting the timer on enable gives a reused pooled tornado its full lifetime again.
    /// </summary>
    void OnEnable()
    {
        elapsedTime = 0f;
    }

    void Update()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        elapsedTime += Time.deltaTime;

        if (elapsedTime > lifeTime)
        {
            Singleton<BulletObjectPool>.Instance.PushToPool(poolItemName, gameObject);
        }
    }
}
