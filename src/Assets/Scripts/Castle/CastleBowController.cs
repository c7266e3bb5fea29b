/*
 * Drives one castle archer: it picks the nearest living enemy from trigger contacts, keeps an
 * attack flag, turns that flag into animator bools, and fires pooled arrows at the target. Start
 * launches five coroutines that share enemyTarget, allTargets and attackState. TargetCheckRemove
 * drops dead or inactive targets every half second, CheckPlayerState maps attackState to
 * playerState each frame, and PlayerAction pushes that state to the animator. Damage and attack
 * speed come from the upgrade levels in CastleBowUpgrade.instance, which must already exist when
 * Start runs. The sprite tint follows the day-night cycle for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CastleBowController : MonoBehaviour
{
    /// <summary>
    /// Rewritten every frame by CheckPlayerState from attackState; only idle and attack are ever
    /// assigned here.
    /// </summary>
    public PlayerState playerState;
    public Animator m_Animator;

    public string bulletName;

    public float attackSpeed;
    public Transform muzzle;

    public float range;
    public int damage;

    public bool isDead;
    /// <summary>
    /// Set true only by OnTriggerStay2D while a target is held; exit events, ShootingArrow and the
    /// coroutines set it back to false.
    /// </summary>
    public bool attackState;

    public SpriteRenderer soldier;
    public Color dayColor;
    private DayNightCycle2D dayNightCycle2D;
    private GameSystem gameSystem;

    public EnemyController enemyTarget;
    /// <summary>
    /// Scratch slot for the nearest candidate found by the last scan in OnTriggerStay2D;
    /// enemyTarget is then copied from it.
    /// </summary>
    public EnemyController enemy;
    /// <summary>
    /// Candidates gathered while no target is held; it is cleared whenever the target is dropped,
    /// so it never outlives one targeting round.
    /// </summary>
    public List<EnemyController> allTargets = new List<EnemyController>();

    void Start()
    {
        // GetComponent overwrites any Animator assigned in the inspector, so the Animator must sit
        // on this same object.
        m_Animator = GetComponent<Animator>();
        dayNightCycle2D = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();

        isDead = false;
        attackState = false;

        StartCoroutine("CheckPlayerState");
        StartCoroutine("PlayerAction");
        StartCoroutine("Attack");
        StartCoroutine("ColorEffect");
        StartCoroutine("TargetCheckRemove");

        // Runs after the coroutines start; it needs m_Animator, fetched above, to push attackSpeed
        // to the animator.
        ApplyStat();

        enemyTarget = null;
    }

    public void ApplyStat()
    {
        // Level-linear stats, e.g. attack level 3 gives 12 damage and speed level 10 gives 1 +
        // 10/20f = 1.5; the 20f keeps the division in floating point.
        damage = CastleBowUpgrade.instance.bowAttack_LV * 4;
        attackSpeed = 1f + CastleBowUpgrade.instance.bowSpd_LV / 20f;
        if (m_Animator != null)
        {
            m_Animator.SetFloat("attackSpeed", attackSpeed);
        }
    }

    /// <summary>
    /// Two-phase targeting: while no target is held, each stay call adds the touching enemy and
    /// re-picks the nearest living candidate; once a target exists, the next stay call turns on
    /// attackState. Because a candidate is added on every call, allTargets can hold the same enemy
    /// more than once until it is cleared.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            if (collision.gameObject.layer.Equals(28) && !collision.gameObject.GetComponent<EnemyController>().isDead)
            {
                if (enemyTarget == null)
                {
                    allTargets.Add(collision.gameObject.GetComponent<EnemyController>());

                    // Squared distances give the same ordering as real distances without a square
                    // root, e.g. 9 vs 16 still ranks 3 before 4.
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
                    if (!collision.gameObject.GetComponent<EnemyController>().isDead)
                    {
                        attackState = true;
                    }
                    else
                    {
                        attackState = false;
                        enemyTarget = null;
                        allTargets.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any Enemy-tagged collider leaving resets targeting, even if it was not the current target;
    /// the next OnTriggerStay2D call picks a target again.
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
    /// While attacking a living target it waits one full length of the current state on animator
    /// layer 0, so the loop checks the target once per animation cycle rather than every frame.
    /// With no target or a dead one it turns attackState off.
    /// </summary>
    public IEnumerator Attack()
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
                        yield return new WaitForSeconds(aniTime);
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
    /// Takes an arrow named bulletName from the pool, hands it the target, a snapshot of the
    /// target's current position and the current damage, then places it one unit along the muzzle's
    /// forward axis before activating it. If the target is gone or dead, it turns attackState off
    /// instead.
    /// </summary>
    public void ShootingArrow()
    {
        if (enemyTarget != null && !enemyTarget.isDead)
        {
            GameObject bullet = BulletObjectPool.Instance.PopFromPool(this.bulletName);

            bullet.GetComponent<ArrowController>().targetPosition = enemyTarget.transform.position;
            bullet.GetComponent<ArrowController>().enemyTarget = enemyTarget;

            bullet.GetComponent<ArrowController>().damage = damage;

            bullet.transform.rotation = muzzle.transform.rotation;
            bullet.transform.position = muzzle.transform.position + muzzle.transform.forward;
            bullet.SetActive(true);
        }
        else
        {
            attackState = false;
        }
    }

    /// <summary>
    /// Lerp weight is colorValue * 2; Color.Lerp clamps the weight to 0..1, so any colorValue of
    /// 0.5 or more reaches the end color. Night blends from white toward dayColor and day blends
    /// back to white. The loop has no isDead check and runs until the object is destroyed or
    /// disabled.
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

    /// <summary>
    /// Every 0.5 s the target is dropped if its object is inactive or it is dead, and with no
    /// target the list and attackState are reset as well. So attackState can stay true for at most
    /// about half a second after its target becomes invalid.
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

            // Wait object comes from the cache rather than being allocated on every pass.
            yield return UniRX.YieldInstructionCache.WaitForSeconds(0.5f);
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
    /// Only idle and attack set the animator bools; the other states leave the bools as they were.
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
    /// Shared state names for the soldier; this class assigns only idle and attack.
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
