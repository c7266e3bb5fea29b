using UnityEngine;

public class SkillFireBallController : MonoBehaviour
{
    public EnemyController enemyTarget;
    public int damage;
    public string poolItemName;
}
