/*
 * Keeps pre-built, hidden monster objects in lists and reveals them one at a time at spawn points
 * while a round runs. Start instantiates each pool once: each ground pool from its own entry of
 * monstersPrefab, and the air, skill-air and big pools from their own prefab lists, with every
 * clone deactivated. Each Create coroutine then loops on a random delay. On each pass it checks
 * shared gates in MenuController, GameSystem and PlayerController plus its own live-count cap, and
 * activates the first inactive object of its pool at a random point. AllMonsterCRStop halts the
 * coroutines by name, and AllMonsterDelete hides tagged enemies; a hidden object is one a spawner
 * can pick again.
 */
using Firebase.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A singleton MonoBehaviour that other scripts reach through instance. The spawn routines are
/// public IEnumerators. For AllMonsterCRStop to stop them, they must be started with the string
/// form of StartCoroutine on this same component.
/// </summary>
public class MonsterRespawn : MonoBehaviour
{
    /// <summary>
    /// Ground spawn positions, shared by all twenty ground spawners and the big-monster spawner.
    /// The array must hold at least one entry, because Random.Range(0, 0) returns 0 and points[0]
    /// would then be out of range.
    /// </summary>
    public Transform[] points;
    /// <summary>
    /// Spawn positions for the air and skill-air spawners; it must also hold at least one entry.
    /// </summary>
    public Transform[] airPoints;
    /// <summary>
    /// Ground prefabs, indexed 0 to 19, one per pool. Start reads all twenty indices, so a list
    /// with fewer entries throws at the first missing index and leaves every later pool unbuilt.
    /// </summary>
    public List<GameObject> monstersPrefab = new List<GameObject>();
    /// <summary>
    /// Air prefabs. AirMonsterPool1 picks index 0 or 1 at random for each clone, so the list needs
    /// at least two entries.
    /// </summary>
    public List<GameObject> airMonstersPrefab = new List<GameObject>();
    /// <summary>
    /// Skill-air prefabs; the builder only ever reads the first entry.
    /// </summary>
    public List<GameObject> skillAirMonstersPrefab = new List<GameObject>();
    /// <summary>
    /// Big-monster prefabs. The int form of Random.Range excludes its upper bound, so Range(0, 1)
    /// always yields index 0.
    /// </summary>
    public List<GameObject> bigMonstersPrefab = new List<GameObject>();
    /// <summary>
    /// First of twenty ground pools. Each holds maxMonster inactive copies of one prefab and is
    /// drawn from only by its matching CreateMonster coroutine; an entry counts as free while its
    /// activeSelf is false.
    /// </summary>
    public List<GameObject> monsterPool1_1_10 = new List<GameObject>();
    public List<GameObject> monsterPool1_11_20 = new List<GameObject>();
    public List<GameObject> monsterPool1_21_30 = new List<GameObject>();
    public List<GameObject> monsterPool1_31_40 = new List<GameObject>();
    public List<GameObject> monsterPool1_41_50 = new List<GameObject>();
    public List<GameObject> monsterPool1_51_60 = new List<GameObject>();
    public List<GameObject> monsterPool1_61_70 = new List<GameObject>();
    public List<GameObject> monsterPool1_71_80 = new List<GameObject>();
    public List<GameObject> monsterPool1_81_90 = new List<GameObject>();
    public List<GameObject> monsterPool1_91_100 = new List<GameObject>();
    public List<GameObject> monsterPool1_101_110 = new List<GameObject>();
    public List<GameObject> monsterPool1_111_120 = new List<GameObject>();
    public List<GameObject> monsterPool1_121_130 = new List<GameObject>();
    public List<GameObject> monsterPool1_131_140 = new List<GameObject>();
    public List<GameObject> monsterPool1_141_150 = new List<GameObject>();
    public List<GameObject> monsterPool1_151_160 = new List<GameObject>();
    public List<GameObject> monsterPool1_161_170 = new List<GameObject>();
    public List<GameObject> monsterPool1_171_180 = new List<GameObject>();
    public List<GameObject> monsterPool1_181_190 = new List<GameObject>();
    public List<GameObject> monsterPool1_191_200 = new List<GameObject>();
    /// <summary>
    /// Air pool. Its entries may mix both air prefabs, since each clone's prefab is picked
    /// independently.
    /// </summary>
    public List<GameObject> airMonsterPool1 = new List<GameObject>();
    /// <summary>
    /// Skill-air pool, drawn from only by CreateSkillAirMonster1.
    /// </summary>
    public List<GameObject> skillAirMonsterPool1 = new List<GameObject>();
    /// <summary>
    /// Big-monster pool, filled by BigMonsterPool and drawn from by CreateBigMonster1.
    /// </summary>
    public List<GameObject> bigMonsterPool1 = new List<GameObject>();
    /// <summary>
    /// Bounds in seconds of the random wait between spawn attempts for all ground spawners. The
    /// float form of Random.Range includes both ends, so the defaults give waits from 1 to 2
    /// seconds.
    /// </summary>
    public float minCreateTime = 1f;
    public float maxCreateTime = 2f;
    /// <summary>
    /// Number of objects created per ground pool in Start, not a live limit. With the default of
    /// 20, the twenty ground pools hold 400 objects in total.
    /// </summary>
    public int maxMonster = 20;
    /// <summary>
    /// Live cap shared by every ground coroutine and compared against monsterCount. When several
    /// ground coroutines run at once, they stay under this number together, not each.
    /// </summary>
    public int maxMonsterCount = 10;
    /// <summary>
    /// Running count of ground activations, raised by one for each spawn from any ground pool; this
    /// class only raises it. Once it reaches maxMonsterCount, no ground spawner activates anything
    /// until it drops below the cap again.
    /// </summary>
    public int monsterCount;
    /// <summary>
    /// Wait bounds in seconds for CreateAirMonster1, drawn anew before each attempt.
    /// </summary>
    public float airMinCreateTime = 1f;
    public float airMaxCreateTime = 2f;
    /// <summary>
    /// Number of air objects created in Start.
    /// </summary>
    public int airMaxMonster = 20;
    /// <summary>
    /// Running count of air activations, checked against airMaxMonsterCount, which is declared
    /// further down.
    /// </summary>
    public int airMonsterCount;
    /// <summary>
    /// Live cap for the skill-air spawner, compared with skillAirMonsterCount.
    /// </summary>
    public int skillAirMaxMonsterCount = 10;
    public int skillAirMonsterCount;
    /// <summary>
    /// Wait bounds in seconds for CreateSkillAirMonster1.
    /// </summary>
    public float skillAirMinCreateTime = 1f;
    public float skillAirMaxCreateTime = 2f;
    /// <summary>
    /// Number of skill-air objects created in Start.
    /// </summary>
    public int skillAirMaxMonster = 20;
    /// <summary>
    /// Live cap used by CreateAirMonster1, although it sits among the skill-air settings.
    /// </summary>
    public int airMaxMonsterCount = 10;
    /// <summary>
    /// Wait bounds in seconds for CreateBigMonster1.
    /// </summary>
    public float bigMinCreateTime = 1f;
    public float bigMaxCreateTime = 2f;
    /// <summary>
    /// Number of big objects created in Start.
    /// </summary>
    public int bigMaxMonster = 20;
    /// <summary>
    /// Live cap compared with bigMonsterCount. It is kept apart from the ground cap even though big
    /// monsters spawn at the ground points.
    /// </summary>
    public int bigMaxMonsterCount = 10;
    public int bigMonsterCount;
    /// <summary>
    /// Scratch reference reused by every pool builder. After Start it holds whichever object was
    /// created last; the pools, not this field, keep the references that matter.
    /// </summary>
    GameObject monster;
    public static MonsterRespawn instance;

    /// <summary>
    /// Sets instance in Awake, so it is ready before any Start runs. If two of these components
    /// exist, the one whose Awake runs last wins.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Builds each pool once, in this order; an exception in one builder, such as a missing prefab
    /// index, skips every builder after it. A spawn coroutine that runs before this has an empty
    /// list, never finds a free entry, and silently spawns nothing.
    /// </summary>
    void Start()
    {
        MonsterPool1_1_10();
        MonsterPool1_11_20();
        MonsterPool1_21_30();
        MonsterPool1_31_40();
        MonsterPool1_41_50();
        MonsterPool1_51_60();
        MonsterPool1_61_70();
        MonsterPool1_71_80();
        MonsterPool1_81_90();
        MonsterPool1_91_100();
        MonsterPool1_101_110();
        MonsterPool1_111_120();
        MonsterPool1_121_130();
        MonsterPool1_131_140();
        MonsterPool1_141_150();
        MonsterPool1_151_160();
        MonsterPool1_161_170();
        MonsterPool1_171_180();
        MonsterPool1_181_190();
        MonsterPool1_191_200();
        AirMonsterPool1();
        SkillAirMonsterPool1();
        BigMonsterPool();
    }

    /// <summary>
    /// Fills the first ground pool from monstersPrefab[0]. The other nineteen ground builders
    /// repeat this loop with the next prefab index and their own pool and name prefix.
    /// </summary>
    public void MonsterPool1_1_10()
    {
        // Runs maxMonster times; zero or a negative value leaves the pool empty.
        for (int i = 0; i < maxMonster; i++)
        {
            // The clone keeps the prefab's stored position until its spawner moves it.
            monster = Instantiate(monstersPrefab[0]);
            // Each name is the prefix plus the loop index, so the default size gives "E1-1-10_0"
            // through "E1-1-10_19". Calling the builder again appends a second set with the same
            // names.
            monster.name = "E1-1-10_" + i.ToString();
            // Deactivating marks the clone as free; activeSelf being false is the only free flag
            // the spawners read.
            monster.SetActive(false);
            // The list order fixes the reuse order, because spawners scan from index 0.
            monsterPool1_1_10.Add(monster);
        }
    }
    /// <summary>
    /// Same loop as the first builder, drawing from the second prefab.
    /// </summary>
    public void MonsterPool1_11_20()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[1]);
            monster.name = "E1-11-20_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_11_20.Add(monster);
        }
    }
    public void MonsterPool1_21_30()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[2]);
            monster.name = "E1-21-30_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_21_30.Add(monster);
        }
    }
    public void MonsterPool1_31_40()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[3]);
            monster.name = "E1-31-40_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_31_40.Add(monster);
        }
    }
    public void MonsterPool1_41_50()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[4]);
            monster.name = "E1-41-50_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_41_50.Add(monster);
        }
    }
    public void MonsterPool1_51_60()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[5]);
            monster.name = "E1-51-60_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_51_60.Add(monster);
        }
    }
    public void MonsterPool1_61_70()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[6]);
            monster.name = "E1-61-70_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_61_70.Add(monster);
        }
    }
    public void MonsterPool1_71_80()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[7]);
            monster.name = "E1-71-80_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_71_80.Add(monster);
        }
    }
    public void MonsterPool1_81_90()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[8]);
            monster.name = "E1-81-90_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_81_90.Add(monster);
        }
    }
    public void MonsterPool1_91_100()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[9]);
            monster.name = "E1-91-100_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_91_100.Add(monster);
        }
    }
    /// <summary>
    /// The builders keep counting up through the prefab list; this one reads the eleventh entry.
    /// </summary>
    public void MonsterPool1_101_110()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[10]);
            monster.name = "E1-101-110_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_101_110.Add(monster);
        }
    }
    public void MonsterPool1_111_120()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[11]);
            monster.name = "E1-111-120_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_111_120.Add(monster);
        }
    }
    public void MonsterPool1_121_130()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[12]);
            monster.name = "E1-121-130_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_121_130.Add(monster);
        }
    }
    public void MonsterPool1_131_140()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[13]);
            monster.name = "E1-131-140_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_131_140.Add(monster);
        }
    }
    public void MonsterPool1_141_150()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[14]);
            monster.name = "E1-141-150_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_141_150.Add(monster);
        }
    }
    public void MonsterPool1_151_160()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[15]);
            monster.name = "E1-151-160_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_151_160.Add(monster);
        }
    }
    public void MonsterPool1_161_170()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[16]);
            monster.name = "E1-161-170_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_161_170.Add(monster);
        }
    }
    public void MonsterPool1_171_180()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[17]);
            monster.name = "E1-171-180_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_171_180.Add(monster);
        }
    }
    public void MonsterPool1_181_190()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[18]);
            monster.name = "E1-181-190_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_181_190.Add(monster);
        }
    }
    /// <summary>
    /// Last ground builder. It reads the highest index Start needs, which sets the minimum length
    /// of monstersPrefab at twenty.
    /// </summary>
    public void MonsterPool1_191_200()
    {
        for (int i = 0; i < maxMonster; i++)
        {
            monster = Instantiate(monstersPrefab[19]);
            monster.name = "E1-191-200_" + i.ToString();
            monster.SetActive(false);
            monsterPool1_191_200.Add(monster);
        }
    }
    /// <summary>
    /// Builds the air pool with airMaxMonster clones, each drawn from one of the first two air
    /// prefabs.
    /// </summary>
    public void AirMonsterPool1()
    {
        for (int i = 0; i < airMaxMonster; i++)
        {
            // The int overload excludes 2, so each clone is prefab 0 or 1 with equal odds.
            monster = Instantiate(airMonstersPrefab[UnityEngine.Random.Range(0, 2)]);
            monster.name = "E1-Air_" + i.ToString();
            monster.SetActive(false);
            airMonsterPool1.Add(monster);
        }
    }

    /// <summary>
    /// Builds the skill-air pool with skillAirMaxMonster inactive clones.
    /// </summary>
    public void SkillAirMonsterPool1()
    {
        for (int i = 0; i < skillAirMaxMonster; i++)
        {
            // When both bounds of Random.Range are equal it returns that value, so every clone
            // here comes from index 0.
            monster = Instantiate(skillAirMonstersPrefab[UnityEngine.Random.Range(0, 0)]);
            monster.name = "E1-SkillAir_" + i.ToString();
            monster.SetActive(false);
            skillAirMonsterPool1.Add(monster);
        }
    }

    /// <summary>
    /// Builds the big pool with bigMaxMonster clones. The method name drops the trailing 1 that the
    /// list field carries.
    /// </summary>
    public void BigMonsterPool()
    {
        for (int i = 0; i < bigMaxMonster; i++)
        {
            monster = Instantiate(bigMonstersPrefab[UnityEngine.Random.Range(0, 1)]);
            monster.name = "E1-Big_" + i.ToString();
            monster.SetActive(false);
            bigMonsterPool1.Add(monster);
        }
    }

    /// <summary>
    /// First ground spawner; the spawners through CreateMonster1_191_200 differ only in the pool
    /// they draw from. Each pass waits, checks the gates, and activates at most one object. The
    /// loop ends when the player dies or when the coroutine is stopped by name.
    /// </summary>
    public IEnumerator CreateMonster1_1_10()
    {
        // The death flag is tested before each wait; a death during the wait is caught by the
        // second check below.
        while (!PlayerController.instance.isDead)
        {
            // The delay is redrawn on every pass as a float between minCreateTime and
            // maxCreateTime, for example 1.37 seconds with the defaults.
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            // A spawn needs three things: the menu has started the game, GameSystem still reports
            // a positive monsterCount, and the shared ground count is under its cap. If any gate
            // fails, the pass does nothing and the loop waits again.
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                // Ends the coroutine at once if the player died during the wait, so no monster
                // appears after death.
                if (PlayerController.instance.isDead == true)
                    yield break;
                // Scans from index 0, so low indices are reused first. If every entry is active,
                // the pass spawns nothing and no counter changes.
                for (int i = 0; i < monsterPool1_1_10.Count; i++)
                {
                    if (monsterPool1_1_10[i].activeSelf == false)
                    {
                        // Picks a point index from 0 to points.Length - 1; with three points this
                        // is 0, 1 or 2, each equally likely.
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_1_10[i].transform.position = points[point].position;
                        // The position is set before activation, so anything that runs when the
                        // object is enabled already sees its spawn spot.
                        monsterPool1_1_10[i].SetActive(true);
                        // The counter and the GameSystem report change only on an actual
                        // activation, never on a pass that found no free entry.
                        monsterCount++;
                        // Reports one spawn to GameSystem, whose monsterCount is the same value
                        // tested in the gate above; the report is sent from every spawner in this
                        // class.
                        GameSystem.instance.MonsterDecrease(1);
                        // Leaves the scan after one activation, so each pass spawns at most one
                        // monster.
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same loop over the second ground pool, sharing monsterCount and maxMonsterCount with every
    /// other ground spawner.
    /// </summary>
    public IEnumerator CreateMonster1_11_20()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_11_20.Count; i++)
                {
                    if (monsterPool1_11_20[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_11_20[i].transform.position = points[point].position;
                        monsterPool1_11_20[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Because all twenty ground spawners share one cap, running more of them raises how often
    /// spawns are attempted but not the live total.
    /// </summary>
    public IEnumerator CreateMonster1_21_30()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_21_30.Count; i++)
                {
                    if (monsterPool1_21_30[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_21_30[i].transform.position = points[point].position;
                        monsterPool1_21_30[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// With three ground spawners running and a cap of 10, the eleventh activation is refused,
    /// whichever pool it would have come from.
    /// </summary>
    public IEnumerator CreateMonster1_31_40()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_31_40.Count; i++)
                {
                    if (monsterPool1_31_40[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_31_40[i].transform.position = points[point].position;
                        monsterPool1_31_40[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Like the others, it reads the shared wait bounds, so changing minCreateTime or maxCreateTime
    /// alters every ground spawner at once.
    /// </summary>
    public IEnumerator CreateMonster1_41_50()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_41_50.Count; i++)
                {
                    if (monsterPool1_41_50[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_41_50[i].transform.position = points[point].position;
                        monsterPool1_41_50[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_51_60()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_51_60.Count; i++)
                {
                    if (monsterPool1_51_60[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_51_60[i].transform.position = points[point].position;
                        monsterPool1_51_60[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_61_70()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_61_70.Count; i++)
                {
                    if (monsterPool1_61_70[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_61_70[i].transform.position = points[point].position;
                        monsterPool1_61_70[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_71_80()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_71_80.Count; i++)
                {
                    if (monsterPool1_71_80[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_71_80[i].transform.position = points[point].position;
                        monsterPool1_71_80[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The flow matches the other ground spawners: wait, gate, death check, first free entry,
    /// counters.
    /// </summary>
    public IEnumerator CreateMonster1_81_90()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));

            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_81_90.Count; i++)
                {
                    if (monsterPool1_81_90[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_81_90[i].transform.position = points[point].position;
                        monsterPool1_81_90[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_91_100()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_91_100.Count; i++)
                {
                    if (monsterPool1_91_100[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_91_100[i].transform.position = points[point].position;
                        monsterPool1_91_100[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_101_110()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_101_110.Count; i++)
                {
                    if (monsterPool1_101_110[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_101_110[i].transform.position = points[point].position;
                        monsterPool1_101_110[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_111_120()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_111_120.Count; i++)
                {
                    if (monsterPool1_111_120[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_111_120[i].transform.position = points[point].position;
                        monsterPool1_111_120[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_121_130()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_121_130.Count; i++)
                {
                    if (monsterPool1_121_130[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_121_130[i].transform.position = points[point].position;
                        monsterPool1_121_130[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_131_140()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_131_140.Count; i++)
                {
                    if (monsterPool1_131_140[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_131_140[i].transform.position = points[point].position;
                        monsterPool1_131_140[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_141_150()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_141_150.Count; i++)
                {
                    if (monsterPool1_141_150[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_141_150[i].transform.position = points[point].position;
                        monsterPool1_141_150[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_151_160()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_151_160.Count; i++)
                {
                    if (monsterPool1_151_160[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_151_160[i].transform.position = points[point].position;
                        monsterPool1_151_160[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_161_170()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_161_170.Count; i++)
                {
                    if (monsterPool1_161_170[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_161_170[i].transform.position = points[point].position;
                        monsterPool1_161_170[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_171_180()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_171_180.Count; i++)
                {
                    if (monsterPool1_171_180[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_171_180[i].transform.position = points[point].position;
                        monsterPool1_171_180[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    public IEnumerator CreateMonster1_181_190()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_181_190.Count; i++)
                {
                    if (monsterPool1_181_190[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_181_190[i].transform.position = points[point].position;
                        monsterPool1_181_190[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Last ground spawner; AllMonsterCRStop stops it and the nineteen before it by their exact
    /// method names.
    /// </summary>
    public IEnumerator CreateMonster1_191_200()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(minCreateTime, maxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && monsterCount < maxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < monsterPool1_191_200.Count; i++)
                {
                    if (monsterPool1_191_200[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, points.Length);
                        monsterPool1_191_200[i].transform.position = points[point].position;
                        monsterPool1_191_200[i].SetActive(true);
                        monsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Air spawner. It runs the same loop as the ground spawners with its own wait bounds, pool and
    /// spawn points, and compares airMonsterCount with airMaxMonsterCount. Its spawns still go
    /// through the GameSystem gate and report, like every other spawner here.
    /// </summary>
    public IEnumerator CreateAirMonster1()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(airMinCreateTime, airMaxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && airMonsterCount < airMaxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < airMonsterPool1.Count; i++)
                {
                    if (airMonsterPool1[i].activeSelf == false)
                    {
                        // Air spawns pick from airPoints, not from points.
                        int point = UnityEngine.Random.Range(0, airPoints.Length);
                        airMonsterPool1[i].transform.position = airPoints[point].position;
                        airMonsterPool1[i].SetActive(true);
                        airMonsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Skill-air spawner. It shares airPoints with the air spawner but keeps its own count, cap and
    /// wait bounds.
    /// </summary>
    public IEnumerator CreateSkillAirMonster1()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(skillAirMinCreateTime, skillAirMaxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && skillAirMonsterCount < skillAirMaxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < skillAirMonsterPool1.Count; i++)
                {
                    if (skillAirMonsterPool1[i].activeSelf == false)
                    {
                        int point = UnityEngine.Random.Range(0, airPoints.Length);
                        skillAirMonsterPool1[i].transform.position = airPoints[point].position;
                        skillAirMonsterPool1[i].SetActive(true);
                        skillAirMonsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Big spawner. It uses the ground points but counts in bigMonsterCount, so big spawns never
    /// take room under the ground cap.
    /// </summary>
    public IEnumerator CreateBigMonster1()
    {
        while (!PlayerController.instance.isDead)
        {
            yield return UniRX.YieldInstructionCache.WaitForSeconds(UnityEngine.Random.Range(bigMinCreateTime, bigMaxCreateTime));
            if (MenuController.instance.gameStart == true && GameSystem.instance.monsterCount > 0 && bigMonsterCount < bigMaxMonsterCount)
            {
                if (PlayerController.instance.isDead == true)
                    yield break;
                for (int i = 0; i < bigMonsterPool1.Count; i++)
                {
                    if (bigMonsterPool1[i].activeSelf == false)
                    {
                        // Big monsters can appear at the same ground points as ordinary ones,
                        // since the index comes from the same array.
                        int point = UnityEngine.Random.Range(0, points.Length);
                        bigMonsterPool1[i].transform.position = points[point].position;
                        bigMonsterPool1[i].SetActive(true);
                        bigMonsterCount++;
                        GameSystem.instance.MonsterDecrease(1);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops every spawn coroutine by its string name. Unity stops only coroutines that were
    /// started with the string overload of StartCoroutine on this component. Counters and monsters
    /// already active are left as they are.
    /// </summary>
    public void AllMonsterCRStop()
    {
        StopCoroutine("CreateMonster1_1_10");
        StopCoroutine("CreateMonster1_11_20");
        StopCoroutine("CreateMonster1_21_30");
        StopCoroutine("CreateMonster1_31_40");
        StopCoroutine("CreateMonster1_41_50");
        StopCoroutine("CreateMonster1_51_60");
        StopCoroutine("CreateMonster1_61_70");
        StopCoroutine("CreateMonster1_71_80");
        StopCoroutine("CreateMonster1_81_90");
        StopCoroutine("CreateMonster1_91_100");
        StopCoroutine("CreateMonster1_101_110");
        StopCoroutine("CreateMonster1_111_120");
        StopCoroutine("CreateMonster1_121_130");
        StopCoroutine("CreateMonster1_131_140");
        StopCoroutine("CreateMonster1_141_150");
        StopCoroutine("CreateMonster1_151_160");
        StopCoroutine("CreateMonster1_161_170");
        StopCoroutine("CreateMonster1_171_180");
        StopCoroutine("CreateMonster1_181_190");
        StopCoroutine("CreateMonster1_191_200");
        StopCoroutine("CreateAirMonster1");
        StopCoroutine("CreateBigMonster1");
        StopCoroutine("CreateSkillAirMonster1");
    }

    /// <summary>
    /// Hides tagged enemies so the pools can reuse them. It neither stops the spawners nor resets
    /// any counter, so running spawners reactivate hidden objects on their next pass whenever the
    /// gates allow it.
    /// </summary>
    public void AllMonsterDelete()
    {
        // FindGameObjectsWithTag returns only active objects with this tag across the whole scene,
        // so tagged objects from outside these pools are hidden too. This local array shadows the
        // monster field.
        GameObject[] monster = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < monster.Length; i++)
        {
            // Objects on layer 30 are skipped and stay active; every other match is deactivated.
            if (monster[i].gameObject.layer.Equals(30) == false)
                monster[i].gameObject.SetActive(false);
        }
    }
}
