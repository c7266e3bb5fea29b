using UnityEngine;

public class SkillLightningController : MonoBehaviour
{
    public EnemyController enemyTarget;
    public int damage;
}
