/*
 * Drives one castle musketeer with the same targeting and animation loop as the bow soldier, but
 * its attack spawns a pooled lightning effect above the target instead of a projectile from a
 * muzzle. Trigger contacts pick the nearest living enemy, and five coroutines share enemyTarget,
 * allTargets and attackState. TargetCheckRemove drops invalid targets every half second,
 * CheckPlayerState derives playerState from attackState each frame, and PlayerAction writes
 * animator bools. Damage and attack speed come from CastleMusketUpgrade.instance, and the sprite
 * tint follows the day-night cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CastleMusketController : MonoBehaviour
{
    public PlayerState playerState;
    public Animator m_Animator;

    public string skillName1;

    /// <summary>
    /// Height added to the target's position when the lightning effect is placed, 0.8 units by
    /// default.
    /// </summary>
    public float y = 0.8f;

    public bool attackState;

    public float range;

    public float attackSpeed;

    public int damage;

    public bool isDead;

    public SpriteRenderer soldier;
    public Color dayColor;
    private DayNightCycle2D dayNightCycle2D;
    private GameSystem gameSystem;

    public EnemyController enemyTarget;
    public EnemyController enemy;
    public List<EnemyController> allTargets = new List<EnemyController>();

    /// <summary>
    /// Static slot filled in Awake; with several musketeers, it refers to whichever woke last.
    /// </summary>
    public static CastleMusketController instance;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        dayNightCycle2D = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();
        // Overrides any inspector-assigned soldier with this object's own SpriteRenderer, which
        // ColorEffect then tints.
        soldier = GetComponent<SpriteRenderer>();

        isDead = false;
        attackState = false;

        StartCoroutine("CheckPlayerState");
        StartCoroutine("PlayerAction");
        StartCoroutine("AttackCR");
        StartCoroutine("ColorEffect");
        StartCoroutine("TargetCheckRemove");

        // Needs CastleMusketUpgrade.instance, which is set in that component's Awake.
        Musket_ApplyStat();

        enemyTarget = null;
    }

    public void Musket_ApplyStat()
    {
        // Example: musket attack level 5 gives 20 damage and speed level 20 gives 1 + 20/20f = 2.0
        // animator speed.
        damage = CastleMusketUpgrade.instance.musket_Attack_LV * 4;
        attackSpeed = 1f + CastleMusketUpgrade.instance.musket_Spd_LV / 20f;
        if (m_Animator != null)
        {
            m_Animator.SetFloat("attackSpeed", attackSpeed);
        }
    }

    /// <summary>
    /// While no target is held, each call adds the touching enemy and picks the nearest living
    /// candidate by squared distance. Once a target exists, any later stay call from a living enemy
    /// on layer 28 turns attackState on, whether or not that enemy is the target.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            if(collision.gameObject.layer.Equals(28) && !collision.gameObject.GetComponent<EnemyController>().isDead)
            {
                if (enemyTarget == null)
                {
                    allTargets.Add(collision.gameObject.GetComponent<EnemyController>());

                    float closestDistance = float.PositiveInfinity;
                    Vector3 position = transform.position;
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        Vector3 diff = (allTargets[i].transform.position - position);
                        float curDistance = diff.sqrMagnitude;
                        if (curDistance < closestDistance && allTargets[i].isDead.Equals(false))
                        {

                            enemy = allTargets[i];
                            closestDistance = curDistance;
                        }
                    }

                    enemyTarget = enemy;
                }
                else
                {
                    attackState = true;
                }
            }
        }
    }

    /// <summary>
    /// Any Enemy-tagged collider leaving resets all targeting state, and the next stay call picks
    /// again.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            enemyTarget = null;
            attackState = false;
            allTargets.Clear();
        }
    }
    /// <summary>
    /// Places the pooled skillName1 object above the target's position at that moment, offset by y,
    /// and hands it the target and current damage. The pooled object must carry a
    /// SkillLightningController. It does nothing if the target is missing or dead.
    /// </summary>
    public void Attack()
    {
        if (enemyTarget != null && !enemyTarget.isDead)
        {
            GameObject bullet = BulletObjectPool.Instance.PopFromPool(this.skillName1);

            bullet.transform.position = new Vector3(enemyTarget.transform.position.x, enemyTarget.transform.position.y + y, enemyTarget.transform.position.z);

            bullet.GetComponent<SkillLightningController>().enemyTarget = enemyTarget;

            bullet.GetComponent<SkillLightningController>().damage = damage;

            bullet.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every 0.5 s and clears the target, list and attack flag when the target is inactive,
    /// dead, or absent.
    /// </summary>
    private IEnumerator TargetCheckRemove()
    {
        while (!isDead)
        {
            if (enemyTarget != null)
            {
                if (enemyTarget.gameObject.activeSelf.Equals(false))
                {
                    enemyTarget = null;
                    allTargets.Clear();
                    attackState = false;
                }
                else if (enemyTarget.isDead)
                {
                    enemyTarget = null;
                    allTargets.Clear();
                    attackState = false;
                }
            }
            else
            {
                enemyTarget = null;
                allTargets.Clear();
                attackState = false;
            }

            yield return UniRX.YieldInstructionCache.WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Throttles checking to one animation length of the current state on layer 0 while a living
    /// target is held; otherwise it turns attackState off.
    /// </summary>
    private IEnumerator AttackCR()
    {
        while (!isDead)
        {
            if (attackState.Equals(true))
            {
                if (enemyTarget != null)
                {
                    if (!enemyTarget.isDead)
                    {
                        AnimatorStateInfo currentState = m_Animator.GetCurrentAnimatorStateInfo(0);
                        float aniTime = currentState.length;
                        yield return UniRX.YieldInstructionCache.WaitForSeconds(aniTime);
                    }
                    else
                    {
                        attackState = false;
                    }
                }
                else
                {
                    attackState = false;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Color.Lerp clamps its weight, so colorValue at or above 0.5 gives the full end color; this
    /// loop ignores isDead.
    /// </summary>
    private IEnumerator ColorEffect()
    {

        while (true)
        {
            if (!dayNightCycle2D.day)
            {
                soldier.color = Color.Lerp(Color.white, dayColor, dayNightCycle2D.colorValue * 2f);
            }
            else if (dayNightCycle2D.day)
            {
                soldier.color = Color.Lerp(dayColor, Color.white, dayNightCycle2D.colorValue * 2f);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator CheckPlayerState()
    {
        while (!isDead)
        {
            if (attackState.Equals(false))
            {
                playerState = PlayerState.idle;
            }

            if (attackState.Equals(true))
            {
                playerState = PlayerState.attack;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only idle and attack write animator bools; other states leave them unchanged.
    /// </summary>
    private IEnumerator PlayerAction()
    {
        while (!isDead)
        {
            switch (playerState)
            {
                case PlayerState.idle:
                    m_Animator.SetBool("idleCheck", true);
                    m_Animator.SetBool("attackCheck", false);

                    break;
                case PlayerState.attack:
                    m_Animator.SetBool("idleCheck", false);
                    m_Animator.SetBool("attackCheck", true);
                    break;

            }
            yield return null;
        }
    }

    /// <summary>
    /// Only idle and attack are used by this class.
    /// </summary>
    public enum PlayerState
    {
        idle,
        run,
        attack,
        die,
        hit,
        skill1
    }
}
