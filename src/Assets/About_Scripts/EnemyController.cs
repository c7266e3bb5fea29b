/*
 * Runs one enemy in a wave-based game. It scales the enemy's stats from the current wave, walks it
 * left, stops it to attack whatever it overlaps, takes hits from SwordController, LancerController
 * and LongBowController attack and skill colliders, and pays out gold and drops when it dies.
 * There are three setups: layer-30 objects only get a wave-scaled HP bar and report a wave-up with
 * a drop; bosses (bossType) get random stats by bossDifficulty and run a skill-picking loop; other
 * enemies are pooled, reset in OnEnable and scaled by EnemyStatSetting. Trigger callbacks and
 * TakeDamage write the moveState, attackState and skill flags. CheckEnemyState turns those flags
 * into enemyState, EnemyAction pushes enemyState into Animator bools, and Move reads the same
 * flags to translate the enemy. Unity calls OnEnable before Start, so a boss first gets the
 * pooled-enemy setup, and Start then overwrites its stats and restarts its coroutines by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour
{
    // Run, Attack, Skill1, Skill2, Skill3, Idle, Die, Hit
    public enum EnemyState 
    {
        /// <summary>
        /// CheckEnemyState picks run or attack for ordinary enemies and run, idle or skill1 to
        /// skill3 for bosses; EnemyAction maps these onto Animator bools.
        /// </summary>
        run, attack, skill1, skill2, skill3, idle, die, hit
    }
    /// <summary>
    /// Recomputed every frame by CheckEnemyState from the bool flags, so a value written directly
    /// is replaced on the next frame unless no condition matches.
    /// </summary>
    public EnemyState enemyState;

    /// <summary>
    /// Fetched in OnEnable for every object not on layer 30; the boss path in Start uses it without
    /// fetching it again.
    /// </summary>
    public Animator m_Animator;

    /// <summary>
    /// Enemies with airType or skillAirType are made kinematic in OnEnable and move without waiting
    /// for groundCheck.
    /// </summary>
    public bool airType;
    public bool skillAirType;
    /// <summary>
    /// Checked before airType in EnemyStatSetting, so an enemy with both flags gets the bigType
    /// multiplier.
    /// </summary>
    public bool bigType;
    public bool normalType;
    public bool bossType;
    /// <summary>
    /// Expected to be 0, 1 or 2. It picks the boss gold, the random damage and HP ranges, which
    /// skills BossAttack may use, and the drop tier in TakeDamage. Any other value keeps bossGold
    /// from the Inspector and the stats that OnEnable computed.
    /// </summary>
    public int bossDifficulty;
    /// <summary>
    /// On boss death, 0 drops a skill item and 1 drops a relic; any other value drops nothing.
    /// </summary>
    public int bossKinds;
    /// <summary>
    /// Must be true for a skill hit to start Knockback; the random roll is made either way.
    /// </summary>
    public bool knockBackCheck;

    [Header("Move")]
    public bool moveState;
    /// <summary>
    /// Units per second along local left in Move. TakeDamage sets it to zero for a short pause and
    /// HitEndMove restores it from defaultSpeed.
    /// </summary>
    public float moveSpeed;
    public float defaultSpeed;
    /// <summary>
    /// Set while overlapping a Ground-tagged trigger and cleared on exit, except for bosses. Ground
    /// enemies only walk while it is true.
    /// </summary>
    public bool groundCheck;

    [Header("Health")]
    public Slider hpSlider;
    /// <summary>
    /// Ends the Move, CheckEnemyState, EnemyAction and BossAttack loops on their next check and
    /// blocks damage in OnTriggerEnter2D. OnEnable resets it only for objects not on layer 30.
    /// </summary>
    public bool isDead = false;
    public int maxHp;
    public int currentHp;
    /// <summary>
    /// Base HP, always multiplied by a wave factor (in Start or EnemyStatSetting) and never added
    /// to.
    /// </summary>
    public int defaultHp;

    [Header("Attack")]
    public bool attackState;
    public float attackDist;
    public float attackSpeed;
    /// <summary>
    /// Also handed to the pooled tornado and feather projectiles in the Skill_ methods.
    /// </summary>
    public int damage;   
    public int defaultDamage;
    public int targetLayer;

    [Header("Skill")]
    public bool skill1State;
    public bool skill2State;
    public bool skill3State;

    /// <summary>
    /// Relative weights for the draw in BossAttack. A zero weight removes skill2 or skill3 from the
    /// draw. Skill1 also takes the top value of the draw, so it keeps a small chance even at weight
    /// zero.
    /// </summary>
    public int skill1Per;
    public int skill2Per;
    public int skill3Per;

    /// <summary>
    /// Rolled for bosses in Start from the same range as damage.
    /// </summary>
    public int skillDamage1;
    public int skillDamage2;
    public int skillDamage3;

    [Header("Item")]
    public int gold;
    public int bossGold;
    /// <summary>
    /// Together with goldPer, weights the layer-30 drop in TakeDamage. The odds of a key are keyPer
    /// out of keyPer + goldPer + 1; otherwise DropItem(0) is called.
    /// </summary>
    public int keyPer;
    public int defaultKeyPer;
    public int goldPer;
    public int defaultGoldPer;

    /// <summary>
    /// The object the enemy is currently fighting. TargetCheck clears it once that object is
    /// deactivated, and Skill_Sparrow and Skill_Eagle read it.
    /// </summary>
    public GameObject target;
    public ParticleSystem goldParticle;

    public SpriteRenderer enemyColor;
    /// <summary>
    /// The tint at full night; ColorEffect blends between white and this colour.
    /// </summary>
    public Color dayColor;
    private DayNightCycle2D dayNightCycle2D;
    private Rigidbody2D rigidbody2D;
    public BoxCollider2D boxCollider2D;
    private CircleCollider2D circleCollider2D;

    public GameSystem gameSystem;

    /// <summary>
    /// Runs once, after the first OnEnable. Only layer-30 objects and bosses are set up here;
    /// ordinary enemies rely entirely on OnEnable, which also runs on every pooled reuse.
    /// </summary>
    private void Start()
    {
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();

        // Layer-30 branch: HP scales with wave × 3 and gold with wave × 23. For example, defaultHp
        // 100 at wave 10 gives maxHp 3000 and gold 230. None of the movement or animation
        // coroutines start here.
        if (this.gameObject.layer.Equals(30))
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
            circleCollider2D = GetComponent<CircleCollider2D>();
            rigidbody2D = GetComponent<Rigidbody2D>();
            boxCollider2D.enabled = true;

            gold = GameSystem.instance.currentWave * 23;

            goldParticle.maxParticles = 10;

            maxHp = defaultHp * gameSystem.currentWave*3;
            currentHp = maxHp;
            // The slider range and value are set before Hp starts, so the bar opens full instead
            // of easing up from an old value.
            hpSlider.maxValue = maxHp;
            hpSlider.value = currentHp;

            StartCoroutine("Hp");
        }
        else if (this.bossType)
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
            circleCollider2D = GetComponent<CircleCollider2D>();
            rigidbody2D = GetComponent<Rigidbody2D>();
            enemyColor = GetComponent<SpriteRenderer>();
            boxCollider2D.enabled = true;
            circleCollider2D.enabled = true;

            // ColorEffect reads this every fixed step, so it must be found before that coroutine
            // is restarted below.
            dayNightCycle2D = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();

            // FindGameObjectWithTag does not return inactive objects, so the hidden slider is
            // first switched on through its parent BossSlider, found by path, and only then looked
            // up by tag.
            GameObject.Find("BossSlider").transform.Find("BossHpSlider").gameObject.SetActive(true);
            hpSlider = GameObject.FindGameObjectWithTag("BossHpSlider").GetComponent<Slider>();
            hpSlider.gameObject.SetActive(true);

            // 보스 돈
            switch (bossDifficulty)
            {
                // Any bossDifficulty outside 0–2 keeps bossGold as set in the Inspector.
                case 0:
                    bossGold = 10000;
                    break;
                case 1:
                    bossGold = 30000;
                    break;
                case 2:
                    bossGold = 50000;
                    break;
            }
            gold = bossGold;

            // Every listed difficulty gives at least 10000 gold, so the cap applies and each boss
            // shows 40 particles. For example, 10000 / 100 = 100, which is clamped to 40.
            goldParticle.maxParticles = bossGold / 100;
            if(goldParticle.maxParticles > 40)
            {
                goldParticle.maxParticles = 40;
            }

            // Random.Range with int arguments excludes the upper bound, so (50, 101) yields 50 to
            // 100. Damage, HP and each skill damage are rolled separately.
            if (this.bossDifficulty.Equals(0))
            {
                damage = Random.Range(50, 101);
                maxHp = Random.Range(10000, 30001);

                skillDamage1 = Random.Range(50, 101);
                skillDamage2 = Random.Range(50, 101);
                skillDamage3 = Random.Range(50, 101);
            }
            else if (this.bossDifficulty.Equals(1))
            {
                damage = Random.Range(100, 201);
                maxHp = Random.Range(50000, 100001);

                skillDamage1 = Random.Range(100, 201);
                skillDamage2 = Random.Range(100, 201);
                skillDamage3 = Random.Range(100, 201);
            }
            else if (this.bossDifficulty.Equals(2))
            {
                damage = Random.Range(300, 501);
                maxHp = Random.Range(300000, 500001);

                skillDamage1 = Random.Range(300, 501);
                skillDamage2 = Random.Range(300, 501);
                skillDamage3 = Random.Range(300, 501);
            }

            // These overwrite the values OnEnable computed through EnemyStatSetting just before
            // Start.
            currentHp = maxHp;
            hpSlider.maxValue = maxHp;
            hpSlider.value = currentHp;
            moveSpeed = defaultSpeed;

            StartCoroutine("Hp");
            // OnEnable already started these coroutines. StopCoroutine with a string stops every
            // coroutine started under that name on this behaviour, so each stop/start pair leaves
            // exactly one copy running instead of two.
            StopCoroutine("ColorEffect");
            StartCoroutine("ColorEffect");
            StopCoroutine("CheckEnemyState");
            StartCoroutine("CheckEnemyState");
            StopCoroutine("EnemyAction");
            StartCoroutine("EnemyAction");
            StopCoroutine("Move");
            StartCoroutine("Move");
            StopCoroutine("TargetCheck");
            StartCoroutine("TargetCheck");
            StartCoroutine("BossAttack");
        }

        // Runs on every path, including ordinary enemies whose OnEnable already activated it.
        goldParticle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs on first activation (before Start) and again whenever a pooled enemy is reactivated. It
    /// resets what a previous life changed: colliders, the kinematic flag, death and state flags,
    /// HP and speed.
    /// </summary>
    private void OnEnable()
    {
        gameSystem = GameObject.FindGameObjectWithTag("GameSystem").GetComponent<GameSystem>();

        boxCollider2D = GetComponent<BoxCollider2D>();
        circleCollider2D = GetComponent<CircleCollider2D>();

        // Layer-30 objects skip the whole reset; they only get their box collider re-enabled at
        // the end.
        if (!this.gameObject.layer.Equals(30))
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
            enemyColor = GetComponent<SpriteRenderer>();

            dayNightCycle2D = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();

            // Gold has a 45% chance: ran is 1 to 100 and 45 of those values pass. A paying enemy
            // gives wave × (2 to 5) plus PlayerController.instance.addGold; for example, wave 10,
            // a roll of 3 and addGold 5 give 35. Otherwise gold and particles are zero.
            int ran = Random.Range(1, 101);
            if (ran <= 45)
            {
                int ranGold = Random.Range(2, 6);
                gold = GameSystem.instance.currentWave * ranGold;
                gold += PlayerController.instance.addGold;
                goldParticle.maxParticles = 5;
            }
            else
            {
                gold = 0;
                goldParticle.maxParticles = 0;
            }
            goldParticle.gameObject.SetActive(true);
            // Both colliders are turned back on because the death path in TakeDamage and
            // PushObjectPool disabled them.
            circleCollider2D.enabled = true;
            boxCollider2D.enabled = true;

            // Air types are kinematic so gravity leaves them in the air. Ground types get physics
            // back after the death path made them kinematic.
            if (this.airType.Equals(true) || this.skillAirType.Equals(true))
            {
                this.rigidbody2D.isKinematic = true;
            }
            else
            {
                this.rigidbody2D.isKinematic = false;
            }

            this.isDead = false;
            this.moveState = true;
            this.attackState = false;

            // Must run before currentHp is copied from maxHp below, because it recomputes maxHp
            // for the current wave.
            EnemyStatSetting();

            this.currentHp = maxHp;
            this.m_Animator = GetComponent<Animator>();
            // Restores speed in case the enemy was deactivated during the 0.3-second hit pause
            // from TakeDamage.
            this.moveSpeed = defaultSpeed;

            // Deactivating a GameObject stops all its coroutines, so each reuse has to start the
            // loops again here.
            StopCoroutine("ColorEffect");
            StartCoroutine("ColorEffect");
            StartCoroutine("CheckEnemyState");
            StartCoroutine("EnemyAction");
            StartCoroutine("Move");
            StartCoroutine("TargetCheck");
        }
        // For layer-30 objects this is the only reset they get on reactivation.
        this.boxCollider2D.enabled = true;
    }

    /// <summary>
    /// Scales damage and maxHp from GameSystem.instance.currentWave. The highest tier whose lower
    /// bound the wave reaches picks a multiplier m; then damage = defaultDamage + wave × m and
    /// maxHp = defaultHp × wave × m. Each tier first applies the ordinary multiplier, then
    /// overrides it for bigType (checked first), airType or skillAirType. Example at wave 50 (tier
    /// 40): ordinary m = 3 gives defaultDamage + 150 and defaultHp × 150; bigType m = 4 gives + 200
    /// and × 200; the air types use m = 2.
    /// </summary>
    public void EnemyStatSetting()
    {
        if (GameSystem.instance.currentWave >= 200)
        {
            // This is int arithmetic; the float casts truncate whole numbers and change nothing.
            // Keep defaultHp at or below 19,522 for bigType enemies here: wave 200 × 550 =
            // 110,000, and the int product wraps above int.MaxValue. The limit falls further as
            // the wave rises.
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 500f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 500f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 550;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 550);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 450f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 450f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 450f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 450f);
            }
        }
        else if (GameSystem.instance.currentWave >= 180)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 250f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 250f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 260;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 260);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 200f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 200f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 200f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 200f);
            }
        }
        else if (GameSystem.instance.currentWave >= 160)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 120f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 120f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 120;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 120);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 80f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 80f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 80f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 80f);
            }
        }
        else if (GameSystem.instance.currentWave >= 140)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 60f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 60f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 65;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 65);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 40f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 40f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 40f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 40f);
            }
        }
        else if (GameSystem.instance.currentWave >= 120)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 30f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 30f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 30;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 30);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 20f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 20f); 
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 20f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 20f);
            }
        }
        else if (GameSystem.instance.currentWave >= 101)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 20f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 20f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 20;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 20);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 15f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 15f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 15f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 15f);
            }
        }
        else if (GameSystem.instance.currentWave >= 80)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 8f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 8f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 9;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 9);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 4f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 4f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 4f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 4f);
            }
        }
        else if (GameSystem.instance.currentWave >= 60)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 6f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 6f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 7;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 7);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 3f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 3f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 3f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 3f);
            }
        }
        else if (GameSystem.instance.currentWave >= 40)
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 3f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 3f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 4;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 4);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 2f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 2f);
            }
            else if (this.skillAirType.Equals(true))
            {
                damage = defaultDamage + (int)(GameSystem.instance.currentWave * 2f);
                maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 2f);
            }
        }
        else
        {
            damage = defaultDamage + (int)(GameSystem.instance.currentWave * 2f);
            maxHp = defaultHp * (int)(GameSystem.instance.currentWave * 2f);

            if (this.bigType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave * 3;
                maxHp = defaultHp * (GameSystem.instance.currentWave * 3);
            }
            else if (this.airType.Equals(true))
            {
                damage = defaultDamage + GameSystem.instance.currentWave;
                maxHp = defaultHp * GameSystem.instance.currentWave;
            }
        }
    }

    /// <summary>
    /// Applies player hits. The name of the hitting collider's GameObject identifies the attacker
    /// type. Sword and lancer hits land only if this enemy's name appears in that attacker's
    /// targets list; names are compared, so every entry with a matching name counts once.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.gameObject.activeSelf.Equals(true))
        {
            if (collision.gameObject.CompareTag("Ground"))
            {
                // Clears any rotation so that the local-space Translate in Move keeps heading
                // straight left.
                transform.localRotation = Quaternion.identity;
            }

            if(collision.gameObject.CompareTag("Attack"))
            {
                if(this.isDead.Equals(false))
                {
                    switch (collision.gameObject.name)
                    {
                        case "OneSwordAttack":
                            for (int i = 0; i < collision.GetComponentInParent<SwordController>().targets.Count; i++)
                            {
                                if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                {
                                    // Rechecked inside the loop so that once one match kills the
                                    // enemy, later matches in the same list deal no more damage.
                                    if (!isDead)
                                    {
                                        TakeDamage(collision.GetComponentInParent<SwordController>().damage);
                                    }
                                }
                            }
                            break;

                        case "LancerAttack":
                            for (int i = 0; i < collision.GetComponentInParent<LancerController>().targets.Count; i++)
                            {
                                if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                {
                                    if (!isDead)
                                    {
                                        TakeDamage(collision.GetComponentInParent<LancerController>().damage);
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            if (collision.gameObject.CompareTag("Skill1"))
            {
                if (this.isDead.Equals(false))
                {
                    switch (collision.gameObject.name)
                    {
                        case "OneSwordSkill1":
                            for (int i = 0; i < collision.GetComponentInParent<SwordController>().targets.Count; i++)
                            {
                                // Only enemies off layer 30 can be knocked back; layer-30 objects
                                // take the same skill damage without it.
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                    {
                                        // The knockback chance is knockBackPer percent: the roll
                                        // is 1 to 100 and fires when it is at or below
                                        // knockBackPer. For example, knockBackPer 30 passes on 30
                                        // of the 100 values.
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<SwordController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            // Knockback runs for 1 second toward a point 5 units
                                            // right and 6 up from the current position; the lancer
                                            // and longbow skills use 4 up instead.
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 6f));
                                        }

                                        TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                }
                            }
                            break;
                        case "OneSwordSkill2":
                            for (int i = 0; i < collision.GetComponentInParent<SwordController>().targets.Count; i++)
                            {
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                    {
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<SwordController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 6f));
                                        }
                                        TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                }
                            }
                            break;
                        case "OneSwordSkill3":
                            for (int i = 0; i < collision.GetComponentInParent<SwordController>().targets.Count; i++)
                            {
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                    {
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<SwordController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 6f));
                                        }
                                        TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<SwordController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<SwordController>().skillDamage);
                                }
                            }
                            break;
                        case "LancerSkill1":
                            for (int i = 0; i < collision.GetComponentInParent<LancerController>().targets.Count; i++)
                            {
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                    {
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<LancerController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 4f));
                                        }
                                        TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                }
                            }
                            break;
                        case "LancerSkill2":
                            for (int i = 0; i < collision.GetComponentInParent<LancerController>().targets.Count; i++)
                            {
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                    {
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<LancerController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 4f));
                                        }
                                        TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                }
                            }
                            break;
                        case "LancerSkill3":
                            for (int i = 0; i < collision.GetComponentInParent<LancerController>().targets.Count; i++)
                            {
                                if (!this.gameObject.layer.Equals(30))
                                {
                                    if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                    {
                                        int ranKnockback = Random.Range(1, 101);
                                        if (collision.GetComponentInParent<LancerController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                        {
                                            StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 4f));
                                        }
                                        TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                    }
                                }
                                else if (collision.GetComponentInParent<LancerController>().targets[i].name.Equals(this.name))
                                {
                                    TakeDamage(collision.GetComponentInParent<LancerController>().skillDamage);
                                }
                            }
                            break;
                        // Longbow skills are not matched against a targets list: every
                        // LongBowSkill2 or LongBowSkill3 trigger that touches this enemy hits it,
                        // using stats from MySoldierManager.instance.longBowController.
                        case "LongBowSkill2":
                            if (!this.gameObject.layer.Equals(30))
                            {
                                    int ranKnockback = Random.Range(1, 101);
                                    if (MySoldierManager.instance.longBowController.GetComponent<LongBowController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                    {
                                        StartCoroutine(Knockback(1f, 6f, transform.position, 5f, 4f));
                                    }
                                    TakeDamage(MySoldierManager.instance.longBowController.GetComponent<LongBowController>().skillDamage);
                            }
                            else
                            {
                                TakeDamage(MySoldierManager.instance.longBowController.GetComponent<LongBowController>().skillDamage);
                            }
                            break;
                        case "LongBowSkill3":
                            if (!this.gameObject.layer.Equals(30))
                            {
                                    int ranKnockback = Random.Range(1, 101);
                                    if (MySoldierManager.instance.longBowController.GetComponent<LongBowController>().knockBackPer >= ranKnockback && this.knockBackCheck.Equals(true))
                                    {
                                        // A power of 1 instead of 6 makes each Lerp step six times
                                        // smaller, so this knockback moves the enemy less.
                                        StartCoroutine(Knockback(1f, 1f, transform.position, 5f, 4f));
                                    }
                                    TakeDamage(MySoldierManager.instance.longBowController.GetComponent<LongBowController>().skillDamage);
                            }
                            else
                            {
                                TakeDamage(MySoldierManager.instance.longBowController.GetComponent<LongBowController>().skillDamage);
                            }
                            break;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Called on every physics step while overlapping, so these checks keep reasserting the state
    /// that Move, Knockback or TargetCheck may have changed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Reaching an EndLine deactivates the enemy without any of the death rewards in
        // TakeDamage.
        if (collision.gameObject.CompareTag("EndLine"))
        {
            this.gameObject.SetActive(false);
            boxCollider2D.enabled = false;
        }

        if (collision.gameObject.CompareTag("Ground"))
        {
            this.groundCheck = true;
        }

        // Any overlap tagged PlayerController becomes the target and switches the enemy from
        // walking to attacking.
        if (collision.gameObject.CompareTag("PlayerController"))
        {
            this.target = collision.gameObject;

            this.moveState = false;
            this.attackState = true;
        }

        // For Shooted colliders the parent object's layer decides. On layers 10, 11 and 12, an
        // active target stops the enemy to attack and an inactive one lets it walk on; on other
        // layers only target is recorded. The collider must have a parent.
        if (collision.gameObject.CompareTag("Shooted"))
        {
            target = collision.gameObject;

            switch (collision.transform.parent.gameObject.layer)
            {
                case 10:
                    if (target.activeSelf.Equals(true))
                    {
                        this.moveState = false;
                        this.attackState = true;
                    }
                    else
                    {
                        this.moveState = true;
                        this.attackState = false;
                        target = null;
                    }
                    break;
                case 11:
                    if (target.activeSelf.Equals(true))
                    {
                        this.moveState = false;
                        this.attackState = true;
                    }
                    else
                    {
                        this.moveState = true;
                        this.attackState = false;
                        target = null;
                    }
                    break;
                case 12:
                    if (target.activeSelf.Equals(true))
                    {
                        this.moveState = false;
                        this.attackState = true;
                    }
                    else
                    {
                        this.moveState = true;
                        this.attackState = false;
                        target = null;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Picks a boss skill while attackState is true. ran runs from 0 to the sum of the three
    /// weights, inclusive. Below skill3Per it means skill3, below skill2Per + skill3Per it means
    /// skill2, and anything else means skill1. With weights 50, 30 and 20, ran 0–19 gives skill3,
    /// 20–49 skill2 and 50–100 skill1. Skill3 needs bossDifficulty 2 and skill2 needs 1 or 2; a
    /// pick that is not allowed sets no flag, and the loop draws again next frame.
    /// </summary>
    private IEnumerator BossAttack()
    {
        while (this.isDead.Equals(false))
        { 
            if (this.attackState.Equals(true))
            {
                int ran = Random.Range(0, this.skill1Per + this.skill2Per + this.skill3Per + 1);

                if (ran < this.skill3Per)
                {
                    if (this.bossDifficulty.Equals(2))
                    {
                        this.skill1State = false;
                        this.skill2State = false;
                        this.skill3State = true;
                        this.moveState = false;
                        // Waits for the length of whichever state Animator layer 0 is in at this
                        // moment, so the chosen skill flag stays set at least that long before the
                        // next draw.
                        AnimatorStateInfo currentState = m_Animator.GetCurrentAnimatorStateInfo(0);
                        float aniTime = currentState.length;
                        yield return new WaitForSeconds(aniTime);
                    }
                    else
                    {
                        ran = Random.Range(0, this.skill1Per + this.skill2Per + this.skill3Per + 1);
                    }
                        
                }
                else if (ran < this.skill2Per + this.skill3Per)
                {
                    if (this.bossDifficulty.Equals(1) || this.bossDifficulty.Equals(2))
                    {
                        this.skill1State = false;
                        this.skill2State = true;
                        this.skill3State = false;
                        this.moveState = false;

                        AnimatorStateInfo currentState = m_Animator.GetCurrentAnimatorStateInfo(0);
                        float aniTime = currentState.length;
                        yield return new WaitForSeconds(aniTime);
                    }
                    else
                    {
                        ran = Random.Range(0, this.skill1Per + this.skill2Per + this.skill3Per + 1);
                    }
                    
                }
                else if (ran <= this.skill1Per + this.skill2Per + this.skill3Per + 1)
                {
                    this.skill1State = true;
                    this.skill2State = false;
                    this.skill3State = false;
                    this.moveState = false;
                    AnimatorStateInfo currentState = m_Animator.GetCurrentAnimatorStateInfo(0);
                    float aniTime = currentState.length;
                    yield return new WaitForSeconds(aniTime);
                }
            }
            // Yields a frame between passes so the loop does not spin within one frame when
            // attackState is false or a pick was not allowed.
            yield return null;
        }
    }

    /// <summary>
    /// Once a second, releases a target that has been deactivated and puts the enemy back to
    /// walking. It keeps running after death until the object itself is deactivated.
    /// </summary>
    private IEnumerator TargetCheck()
    {
        while (true)
        {
            if (target != null)
            {
                if (target.activeSelf.Equals(false))
                {
                    this.moveState = true;
                    this.attackState = false;
                    this.target = null;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            // Bosses never clear groundCheck, so once grounded they keep walking even after
            // leaving the Ground trigger.
            if (this.bossType.Equals(false))
            {
                this.groundCheck = false;
            }
        }

        // Leaving a PlayerController only turns movement back on; attackState stays set until Move
        // clears it on its next step.
        if (collision.gameObject.CompareTag("PlayerController"))
        {
            moveState = true;
        }

        // OnTriggerStay2D looks at the parent's layer, but this checks the exiting collider's own
        // layer. The target is cleared on any Shooted or Player exit, but the flags are reset only
        // for layers 10, 11 and 12.
        if (collision.gameObject.CompareTag("Shooted") || collision.gameObject.CompareTag("Player"))
        {
            target = null;

            switch (collision.gameObject.layer)
            {
                case 10:
                    this.attackState = false;
                    this.moveState = true;
                    break;
                case 11:
                    this.attackState = false;
                    this.moveState = true;
                    break;
                case 12:
                    this.attackState = false;
                    this.moveState = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Eases the slider toward currentHp each frame, closing Time.deltaTime × 10 of the gap. That
    /// is about one sixth per frame at 60 fps, so a 600-point hit first shows as a drop of 100.
    /// </summary>
    private IEnumerator Hp()
    {
        while (true)
        {
            hpSlider.value = Mathf.Lerp(hpSlider.value, currentHp, Time.deltaTime * 10f);

            // Negative HP from an overkill is clamped to zero after the Lerp, so the bar settles
            // at empty.
            if (currentHp < 0)
            {
                currentHp = 0;
            }
            yield return null;
        }
    }

    /// <summary>
    /// knockbackDir receives the position at the moment of the hit and is used as the Lerp start;
    /// myVect is that position offset by (x, y). Each frame the enemy is placed knockbackPwr ×
    /// deltaTime of the way from the fixed start. For example, power 6 at 60 fps puts it 10% along:
    /// 0.5 right and 0.6 up for offsets 5 and 6.
    /// </summary>
    private IEnumerator Knockback(float knockDur, float knockbackPwr, Vector3 knockbackDir, float x, float y)
    {
        moveState = false;
        attackState = false;
        float timer = 0;
        Vector3 myVect = new Vector3(this.transform.position.x + x, this.transform.position.y + y, this.transform.position.z);
        while (knockDur > timer)
        {
            // The timer only advances while moveState is false. If a trigger or TargetCheck turns
            // movement back on, the knockback pauses until something stops the enemy again.
            if (this.moveState.Equals(false))
            {
                timer += Time.deltaTime;
                this.transform.position = Vector3.Lerp(knockbackDir, myVect, knockbackPwr * Time.deltaTime);
            }
            yield return null;
        }
        // moveState is forced true at the end even if a target still overlaps; OnTriggerStay2D
        // sets it false again on the next physics step.
        moveState = true;
        yield return 0;
    }

    /// <summary>
    /// Spawns a pooled tornado at the enemy with this enemy's damage. The fields are set before
    /// SetActive(true), so they are in place when the object becomes active.
    /// </summary>
    public void Skill_Tornado()
    {
        GameObject tmpTornado = Singleton<BulletObjectPool>.Instance.PopFromPool("Tornado");
        tmpTornado.GetComponent<SkillTornadoController>().damage = damage;
        tmpTornado.transform.position = transform.position;
        tmpTornado.SetActive(true);
    }

    /// <summary>
    /// Does nothing without a target, because the pooled feather is given this enemy's target along
    /// with its damage and position.
    /// </summary>
    public void Skill_Sparrow()
    {
        if (target != null)
        {
            GameObject tmpSparrow = Singleton<BulletObjectPool>.Instance.PopFromPool("Sparrow_Feather");
            tmpSparrow.GetComponent<FeatherAttack>().damage = this.damage;
            tmpSparrow.GetComponent<FeatherAttack>().target = this.target;
            tmpSparrow.transform.position = this.transform.position;
            tmpSparrow.SetActive(true);
        }
    }

    public void Skill_Eagle()
    {
        if(target != null)
        {
            GameObject tmpEagle = Singleton<BulletObjectPool>.Instance.PopFromPool("Eagle_Feather");
            tmpEagle.GetComponent<FeatherAttack>().damage = this.damage;
            tmpEagle.GetComponent<FeatherAttack>().target = this.target;
            tmpEagle.transform.position = this.transform.position;
            tmpEagle.SetActive(true);
        }
    }

    /// <summary>
    /// Every hit shows floating text and lowers currentHp. Enemies not on layer 30 also spawn a
    /// pooled blood effect and, if they are not attacking, pause for 0.3 seconds. At zero or below,
    /// isDead is set and one of three paths runs: boss reward and destroy, ordinary pooled death,
    /// or a layer-30 wave advance with a drop.
    /// </summary>
    public virtual void TakeDamage(int amount)
    {
        FloatingTextController.CreateNormalDamageFloatingText(amount.ToString(), transform);

        this.currentHp -= amount;

        if(!this.gameObject.layer.Equals(30))
        {
            GameObject tmpBlood = Singleton<BulletObjectPool>.Instance.PopFromPool("HitBlood");
            tmpBlood.transform.position = this.transform.position;
            tmpBlood.SetActive(true);

            // Attacking enemies keep their speed; the others stop until HitEndMove restores
            // defaultSpeed 0.3 seconds later. Each hit schedules its own Invoke, so during a burst
            // of hits the first one's timer ends the pause.
            if(this.attackState.Equals(false))
            {
                this.moveSpeed = 0f;
                Invoke("HitEndMove", 0.3f);
            }
        }

        if (this.currentHp <= 0)
        {
            this.isDead = true;
            if (!this.gameObject.layer.Equals(30))
            {
                this.goldParticle.Play();
                // Gold is added to the player and GetGoldText refreshes its display before the
                // boss or pooled path runs.
                PlayerController.instance.gold += this.gold;
                PlayerController.instance.GetGoldText();

                if (bossType.Equals(true))
                {
                    GameSystem.instance.BossClear();
                    KeyManager.instance.BossDie();

                    hpSlider.gameObject.SetActive(false);
                    // Destroy takes effect at the end of the frame, so the drop code below still
                    // runs on this object.
                    Destroy(this.gameObject);
                    // bossKinds picks the reward family and bossDifficulty its tier; skill drops
                    // also pass a random index from 0 to 2.
                    if (bossKinds.Equals(0))
                    {
                        switch (bossDifficulty)
                        {
                            case 0:
                                ItemDrop.instance.DropItem_Skill1(Random.Range(0, 3));
                                break;
                            case 1:
                                ItemDrop.instance.DropItem_Skill2(Random.Range(0, 3));
                                break;
                            case 2:
                                ItemDrop.instance.DropItem_Skill3(Random.Range(0, 3));
                                break;
                        }
                    }
                    else if (bossKinds.Equals(1))
                    {
                        switch (bossDifficulty)
                        {
                            case 0:
                                ItemDrop.instance.DropItem_RelicNormal();
                                break;
                            case 1:
                                ItemDrop.instance.DropItem_RelicRare();
                                break;
                            case 2:
                                ItemDrop.instance.DropItem_RelicUnique();
                                break;
                        }
                    }
                }
                else
                {
                    // The active check skips the pooled-death handling for an enemy that is
                    // already deactivated.
                    if (this.gameObject.activeSelf.Equals(true))
                    {
                        AchievementsManager.instance.killCount++;
                        // Calls the achievement check while either of the two tracked flags is
                        // still false.
                        if (AchievementsManager.instance.Q_Clear33.Equals(false) || AchievementsManager.instance.Q_Clear30.Equals(false))
                        {
                            AchievementsManager.instance.Q3_Q4_Q5_Q6_Q7Clear();
                        }
                        // With the body kinematic, velocity zeroed and colliders off, the enemy
                        // stays put for the die animation until PushObjectPool deactivates it;
                        // OnEnable undoes all of this on reuse.
                        this.rigidbody2D.isKinematic = true;
                        boxCollider2D.enabled = false;
                        circleCollider2D.enabled = false;
                        m_Animator.SetTrigger("die");
                        StartCoroutine("PushObjectPool");
                        StopCoroutine("Move");
                        this.rigidbody2D.velocity = Vector3.zero;
                    }
                }
            }
            else
            {
                // Layer-30 path: the wave advances with the box collider off, then the drop is
                // rolled. For example, keyPer 10 and goldPer 90 give ran 0–100, so 10 of the 101
                // values drop a key and the rest call DropItem(0).
                this.boxCollider2D.enabled = false;
                GameSystem.instance.WaveUp();
                this.boxCollider2D.enabled = true;
                int ran = Random.Range(0, this.keyPer + this.goldPer + 1);
                if (ran < this.keyPer)
                    ItemDrop.instance.KeyDrop();
                else
                    ItemDrop.instance.DropItem(0);
            }
        }
    }

    /// <summary>
    /// Invoked by TakeDamage 0.3 seconds after a hit to end the pause.
    /// </summary>
    void HitEndMove()
    {
        moveSpeed = 0f;
        moveSpeed = defaultSpeed;
    }

    /// <summary>
    /// Leaves the dead enemy in place for two seconds, then deactivates it. Deactivation stops all
    /// its coroutines, and reactivation runs OnEnable to restore it.
    /// </summary>
    public IEnumerator PushObjectPool()
    {
        this.boxCollider2D.enabled = false;
        yield return UniRX.YieldInstructionCache.WaitForSeconds(2f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps once per fixed update until death. Translate works in local space, which is why the
    /// Ground trigger resets rotation. A walking step always clears attackState, so attack states
    /// only last while moveState is false.
    /// </summary>
    private IEnumerator Move()
    {
        while (this.isDead.Equals(false))
        {
            // Air types ignore groundCheck; ground types stand still until they touch Ground.
            if (this.airType.Equals(true) || this.skillAirType.Equals(true))
            {// 공중형
                if (moveState.Equals(true))
                {
                    this.attackState = false;
                    Vector3 vec = Vector3.zero;
                    vec = Vector3.left;
                    // flipX is forced false on every step, so the sprite keeps its unflipped
                    // facing while walking left.
                    this.GetComponent<SpriteRenderer>().flipX = false;
                    this.transform.Translate(vec * this.moveSpeed * Time.deltaTime);
                }
            }
            else
            {// 지상형
                if (moveState.Equals(true) && groundCheck.Equals(true))
                {
                    this.attackState = false;
                    Vector3 vec = Vector3.zero;
                    vec = Vector3.left;
                    this.GetComponent<SpriteRenderer>().flipX = false;
                    this.transform.Translate(vec * this.moveSpeed * Time.deltaTime);
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Tints the sprite by time of day every fixed step. At night it blends from white toward
    /// dayColor, and by day from dayColor back toward white, using twice colorValue as the blend
    /// factor. Color.Lerp clamps the factor, so a colorValue of 0.5 or more gives the full end
    /// colour and 0.25 gives a halfway mix. Unlike the other loops, it keeps running after death
    /// until deactivation.
    /// </summary>
    private IEnumerator ColorEffect()
    {
        while (true)
        {
            if (dayNightCycle2D.day.Equals(false))
            {
                this.enemyColor.color = Color.Lerp(Color.white, dayColor, dayNightCycle2D.colorValue * 2);
            }
            else if (dayNightCycle2D.day.Equals(true))
            {
                this.enemyColor.color = Color.Lerp(dayColor, Color.white, dayNightCycle2D.colorValue * 2);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Rebuilds enemyState from the flags every frame. An ordinary enemy is in attack only when
    /// stopped with attackState true, and in run otherwise, including when it is stopped without a
    /// target.
    /// </summary>
    private IEnumerator CheckEnemyState()
    {
        while (this.isDead.Equals(false))
        {
            if (this.bossType.Equals(false))
            {
                if (this.moveState.Equals(true))
                {
                    this.enemyState = EnemyState.run;
                }
                if (this.moveState.Equals(false))
                {
                    this.enemyState = EnemyState.run;
                }
                if (this.moveState.Equals(false) && this.attackState.Equals(true))
                {
                    this.enemyState = EnemyState.attack;
                }
            }
            else
            {
                // For bosses, later checks override earlier ones. A skill state needs attackState
                // plus exactly one skill flag. Stopped with attackState but no skill flag matches
                // nothing, so the previous enemyState stays.
                if (this.moveState.Equals(true))
                {
                    this.enemyState = EnemyState.run;
                }
                if (this.moveState.Equals(false) && this.attackState.Equals(false) && this.skill1State.Equals(false) && this.skill2State.Equals(false) && this.skill3State.Equals(false))
                {
                    this.enemyState = EnemyState.idle;
                }
                if (this.moveState.Equals(false) && this.attackState.Equals(true) && this.skill1State.Equals(true) && this.skill2State.Equals(false) && this.skill3State.Equals(false))
                {
                    this.enemyState = EnemyState.skill1;
                }
                if (this.moveState.Equals(false) && this.attackState.Equals(true) && this.skill1State.Equals(false) && this.skill2State.Equals(true) && this.skill3State.Equals(false))
                {
                    this.enemyState = EnemyState.skill2;
                }
                if (this.moveState.Equals(false) && this.attackState.Equals(true) && this.skill1State.Equals(false) && this.skill2State.Equals(false) && this.skill3State.Equals(true))
                {
                    this.enemyState = EnemyState.skill3;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Writes enemyState into the Animator's bool parameters every frame. States without a case,
    /// such as idle for bosses or the skill states for ordinary enemies, leave the bools as they
    /// were.
    /// </summary>
    private IEnumerator EnemyAction()
    {
        while (this.isDead.Equals(false))
        {
            if (this.bossType.Equals(false))
            {
                switch (enemyState)
                {
                    case EnemyState.run:
                        m_Animator.SetBool("runCheck", true);
                        m_Animator.SetBool("attackCheck", false);
                        break;
                    case EnemyState.attack:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attackCheck", true);
                        break;
                    case EnemyState.die:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attackCheck", false);
                        break;
                }
            }
            else
            {
                switch (enemyState)
                {
                    case EnemyState.run:
                        m_Animator.SetBool("runCheck", true);
                        m_Animator.SetBool("attack1Check", false);
                        m_Animator.SetBool("attack2Check", false);
                        m_Animator.SetBool("attack3Check", false);
                        break;
                    case EnemyState.die:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attack1Check", false);
                        m_Animator.SetBool("attack2Check", false);
                        m_Animator.SetBool("attack3Check", false);
                        break;
                    case EnemyState.skill1:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attack1Check", true);
                        m_Animator.SetBool("attack2Check", false);
                        m_Animator.SetBool("attack3Check", false);
                        break;
                    case EnemyState.skill2:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attack1Check", false);
                        m_Animator.SetBool("attack2Check", true);
                        m_Animator.SetBool("attack3Check", false);
                        break;
                    case EnemyState.skill3:
                        m_Animator.SetBool("runCheck", false);
                        m_Animator.SetBool("attack1Check", false);
                        m_Animator.SetBool("attack2Check", false);
                        m_Animator.SetBool("attack3Check", true);
                        break;
                }
            }
            yield return null;
        }
    }
}
