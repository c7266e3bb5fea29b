/*
 * Common hero logic: hit points, walking, the attack cycle, target tracking, damage taken and
 * death. Enabling the object resets its state and starts the Move and Attack coroutines. Trigger
 * callbacks fill targets and apply enemy hits, and Attack reads targets on each pass to switch
 * between walking and striking. Each strike asks SkillManager to refresh skill1State and
 * skillDamage. Subclasses choose how a strike lands through BoxPrefix or by overriding Strike.
 * Death hands off to the resurrection UI and disables the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 영웅 (기사, 랜서, 롱보우) 공통: 능력치, 이동, 공격 주기, 타겟, 데미지, 죽음
/// </summary>
public abstract class HeroController : MonoBehaviour
{
    public string jobName;
    public string ratings;
    public Sprite jobImage;
    public bool hasCheck;
    public int idx;

    public Slider hpSlider;
    public int maxHp;
    public int currentHp;
    public int defaultMaxHp;
    public int maxHpInc;
    public int maxHpInc_LV;
    public int maxHpInc_LV_Magnification;

    public int damage;
    public int defaultDamage;
    public int atkInc;
    public int atkInc_LV;
    public int atkInc_LV_Magnification;
    public int skillDamage;

    public float attackSpeed;
    public float atkSpdInc;
    public int atkSpdInc_LV;
    public int aktSpdInc_LV_Magnification;
    public int maxAtkSpdInc_LV;

    public float moveSpeed;
    public float defaultMoveSpeed;
    public float moveInc;
    public int moveInc_LV;
    public int moveInc_LV_Magnification;
    public int maxMoveInc_LV;

    public int targetNum;
    public List<GameObject> targets;
    public int knockBackPer;
    public int hpAbsorption;
    public int t_damage;
    public int t_shootedDamage;

    public bool isDead;
    public bool moveState;
    public bool attackState;
    public bool skill1State;
    public bool attackCr;

    public Vector3 startRespawnPoint;
    public Animator m_Animator;

    protected GameObject hitBox;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    // 활성화될 때마다 (생성, 부활, 웨이브 변경) 체력을 채우고 이동과 공격을 시작
    void OnEnable()
    {
        // isDead is still true only when the hero is re-enabled after Die, so this closes the
        // resurrection window on revival.
        if (isDead.Equals(true))
        {
            MenuController.instance.ResurrectionWindowClose();
        }

        isDead = false;
        currentHp = maxHp;
        moveState = true;
        attackState = false;
        attackCr = false;
        targets.Clear();

        // Disabling the object stopped its coroutines, so every activation starts them again by
        // name.
        StartCoroutine("Move");
        StartCoroutine("Attack");
    }

    void Start()
    {
        currentHp = maxHp;
    }

    void Update()
    {
        // maxValue is synced every frame, so changes to maxHp show on the slider.
        hpSlider.maxValue = maxHp;
        hpSlider.value = currentHp;
    }

    // 공격 모드: 사거리 안에 적이 없으면 오른쪽으로 걷는다
    IEnumerator Move()
    {
        while (true)
        {
            // Walks only after the game has started and while Attack reports no targets.
            bool walk = GameSystem.instance.isStart && moveState;

            if (walk)
            {
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
            }
            m_Animator.SetBool("runCheck", walk);

            yield return new WaitForFixedUpdate();
        }
    }

    // 수비 모드: 수비 지점으로 돌아가 그 자리를 지킨다
    IEnumerator DefenceMove()
    {
        while (true)
        {
            float pointX = StateMode.instance.defencePoint.position.x;

            m_Animator.SetBool("runCheck", transform.position.x != pointX);
            transform.position = new Vector3(Mathf.MoveTowards(transform.position.x, pointX, moveSpeed * Time.deltaTime), transform.position.y, transform.position.z);

            yield return new WaitForFixedUpdate();
        }
    }

    // 사거리 안에 적이 있는 동안 공격속도마다 한 번씩 친다
    IEnumerator Attack()
    {
        // A box left on when the hero was disabled mid-strike is switched off before the loop
        // starts.
        if (hitBox != null)
        {
            hitBox.SetActive(false);
        }

        while (true)
        {
            // Drops targets that were destroyed, disabled or killed since they were added, so a
            // dead enemy does not hold the hero in place.
            targets.RemoveAll(target => target == null || !target.activeInHierarchy || target.GetComponent<EnemyController>().isDead);

            moveState = targets.Count.Equals(0);
            attackState = !moveState;
            m_Animator.SetBool("attackCheck", attackState);

            if (attackState)
            {
                attackCr = true;
                // Runs before every strike, so skill1State and skillDamage follow the current
                // equip and skill level.
                SkillManager.instance.ApplyEquipSkill();
                // Life steal per strike, capped at maxHp; e.g. 95 of 100 with hpAbsorption 10
                // becomes 100.
                currentHp = Mathf.Min(currentHp + hpAbsorption, maxHp);

                yield return Strike();

                attackCr = false;

                // The strike already took 0.1 s, so attackSpeed 2 gives a 0.4 s pause and one
                // strike every 0.5 s.
                yield return new WaitForSeconds(1f / attackSpeed - 0.1f);
            }
            else
            {
                yield return null;
            }
        }
    }

    // 한 번의 공격: 기사와 랜서는 공격 박스 (스킬 장착 시 스킬 박스) 를 잠깐 켠다
    protected virtual IEnumerator Strike()
    {
        // The box name joins the prefix with Attack or SkillN, e.g. LancerSkill2.
        yield return StrikeBox(skill1State ? BoxPrefix + "Skill" + SkillNum() : BoxPrefix + "Attack");
    }

    protected abstract string BoxPrefix { get; }

    protected IEnumerator StrikeBox(string boxName)
    {
        // The box is a child found by name. If none exists, Find returns null and this line
        // throws.
        hitBox = transform.Find(boxName).gameObject;
        hitBox.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        hitBox.SetActive(false);
    }

    /// <summary>
    /// Returns 1 when neither flag 2 nor flag 3 is set. Callers use it only while skill1State is
    /// true.
    /// </summary>
    protected int SkillNum()
    {
        if (SkillManager.instance.equipCheck2)
        {
            return 2;
        }
        if (SkillManager.instance.equipCheck3)
        {
            return 3;
        }
        return 1;
    }

    // 몸의 사거리 콜라이더에 들어온 적은 타겟, 적의 공격은 데미지
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Hits count only while the hero is alive, but the collider is still offered as a target
        // below.
        if (isDead.Equals(false))
        {
            switch (collision.gameObject.tag)
            {
                case "EnemyAttack":
                    TakeDamage(collision.GetComponentInParent<EnemyController>().damage);
                    break;
                case "EnemySkill":
                    EnemyController enemy = collision.GetComponentInParent<EnemyController>();

                    // The suffix of the skill object's name picks which of the enemy's three skill
                    // damages applies.
                    if (collision.gameObject.name.EndsWith("Skill1"))
                        TakeDamage(enemy.skillDamage1);
                    else if (collision.gameObject.name.EndsWith("Skill2"))
                        TakeDamage(enemy.skillDamage2);
                    else if (collision.gameObject.name.EndsWith("Skill3"))
                        TakeDamage(enemy.skillDamage3);
                    break;
                case "Tornado":
                    TakeDamage(collision.GetComponent<SkillTornadoController>().damage);
                    break;
                case "Feather":
                    TakeDamage(collision.GetComponent<FeatherAttack>().damage);

                    // A feather goes back to its pool once it has hit.
                    Singleton<BulletObjectPool>.Instance.PushToPool(collision.GetComponent<FeatherAttack>().poolItemName, collision.gameObject);
                    break;
            }
        }

        AddTarget(collision.gameObject);
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Repeats on every frame of contact, so enemies skipped while targets was full are picked
        // up once a slot frees.
        AddTarget(collision.gameObject);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        targets.Remove(collision.gameObject);
    }

    void AddTarget(GameObject enemy)
    {
        // The tag check comes first, so only objects tagged Enemy are asked for an
        // EnemyController. targetNum caps how many are tracked.
        if (enemy.CompareTag("Enemy") && targets.Count < targetNum && !targets.Contains(enemy) && enemy.GetComponent<EnemyController>().isDead.Equals(false))
        {
            targets.Add(enemy);
        }
    }

    // 받는 데미지는 t_shootedDamage 만큼 줄어든다
    void TakeDamage(int amount)
    {
        // E.g. 30 with t_shootedDamage 10 deals 20, and 5 deals 0 instead of healing.
        amount = Mathf.Max(amount - t_shootedDamage, 0);

        FloatingTextController.CreatePlayerDamageFloatingText(amount.ToString(), transform);

        currentHp -= amount;

        if (currentHp <= 0)
        {
            Die();
        }
    }

    // 죽으면 아이콘, 버튼, 부활 창, 부활 쿨타임, 카메라를 바꾸고 영웅을 끈다
    void Die()
    {
        isDead = true;

        CreateSoldierManager.instance.ChangeDieIcon();
        StateMode.instance.DieBtnPosition();
        MenuController.instance.ResurrectionWindowOpen();
        ResurrectionCoolTime.instance.StartCoroutine("Count");
        CameraHandler.instance.CameraAutoFalse();

        // Disabling the object last stops Move and Attack; OnEnable restarts them on revival.
        gameObject.SetActive(false);
    }
}
