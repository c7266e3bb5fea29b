using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public Vector3 targetPosition;
    public EnemyController enemyTarget;
    public int damage;
}
