/*
 * Runs wave progression for one battle scene. It keeps the current and highest wave, writes them
 * to GameSystem.xml under Application.persistentDataPath, and at each wave start sets spawn counts
 * and intervals on MonsterRespawn, starts its spawn coroutines by name, and switches stage maps,
 * labels and images. Awake publishes the static instance and restores saved state, and only after
 * that does Start look up the castle, fade animator and soldier manager that the transitions use.
 * WaveUp, WaveDown and BossClear share one shape: raise destroySkill, clear every castle
 * defender's targets, restore the player's soldier, fire the fade, and after half a second a
 * coroutine refills player and castle HP, calls MonsterCR_Start, saves and lowers destroySkill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide controller reached through the static instance; wave-changing calls are expected to
/// go through WaveUp, WaveDown, BossClear or ResetCurrentStage rather than by setting currentWave
/// directly, since those also refresh HP, stage visuals and the save file.
/// </summary>
public class GameSystem : MonoBehaviour
{
    /// <summary>
    /// Holds the save file path; Load assigns it only when the file already exists, so before that
    /// it stays null.
    /// </summary>
    string path;

    /// <summary>
    /// Set in Awake, so other components can use it from their own Start onward; with two instances
    /// in a scene the last one to wake wins.
    /// </summary>
    public static GameSystem instance;

    /// <summary>
    /// Persisted by Save and restored by Load together with the two wave counters; nothing in this
    /// class changes it otherwise.
    /// </summary>
    public bool isStart;
    /// <summary>
    /// Cleared in Start; this class never sets it to true.
    /// </summary>
    public bool isBoss;

    /// <summary>
    /// One-based wave number that drives stage choice, spawn settings, labels and castle HP;
    /// WaveUPCR raises it by one and WaveDownCR lowers it, never below 1.
    /// </summary>
    public int currentWave;
    /// <summary>
    /// Highest wave cleared so far, raised in WaveUp before the increment so it records the wave
    /// just finished, not the one about to begin.
    /// </summary>
    public int maxWave;

    /// <summary>
    /// Found by object name in Start; its HP is rescaled at every wave change from defaultHp.
    /// </summary>
    EnemyController enemyCastle;

    /// <summary>
    /// Reset to false only when a wave is lost through WaveDown.
    /// </summary>
    public bool treasureCheck;

    /// <summary>
    /// Monsters still expected in the current wave; set by MonsterCountTxt and reduced by
    /// MonsterDecrease, and nothing here clamps it at zero.
    /// </summary>
    public int monsterCount;
    /// <summary>
    /// Public flag that is true from the start of a transition until its coroutine finishes, and
    /// false after Awake and during normal play.
    /// </summary>
    public bool destroySkill;

    /// <summary>
    /// Shows the remaining monster count; the transition coroutines re-enable it after a wave
    /// change.
    /// </summary>
    public Text monsterCountText;

    /// <summary>
    /// Hidden for waves 1 to 19 and shown from wave 20 onward by MonsterCR_Start.
    /// </summary>
    public GameObject reincarnation_Btn;

    public GameObject stageInfo;

    public GameObject stage1_map;
    public GameObject stage1_Image;

    public GameObject stage2_map;
    public GameObject stage2_Image;

    /// <summary>
    /// Last wave that uses the first stage map; ChangeStage compares against it, e.g. with a value
    /// of 50, wave 50 shows stage 1 and wave 51 shows stage 2.
    /// </summary>
    public int changeWave_Stage1;

    /// <summary>
    /// One image per band of ten waves; MonsterCR_Start passes band indexes 0 to 19, so it needs at
    /// least 20 entries to cover wave 191 and beyond.
    /// </summary>
    [Header("StageImage")]
    public GameObject[] stageImages;
    public Text stageText;
    public Text waveText;

    /// <summary>
    /// Animator on the object tagged "Fade", whose "fade" trigger starts the screen transition that
    /// the half-second wait in each coroutine follows.
    /// </summary>
    Animator m_Animator;

    MySoldierManager mySoldierManager;
    CreateSoldierManager createSoldierManager;

    /// <summary>
    /// Sets up the singleton and restores saved progress before any other component's Start can
    /// read currentWave.
    /// </summary>
    private void Awake()
    {
        instance = this;

        // With no save file this is a fresh game, so the wave starts at 1; with a file, Load below
        // overwrites currentWave anyway.
        if (System.IO.File.Exists(Application.persistentDataPath + "/GameSystem.xml") == false)
        {
            currentWave = 1;
        }

        destroySkill = false;

        // Load also calls ChangeStage, so the correct map is already active before the first
        // frame.
        Load();
    }

    /// <summary>
    /// Resolves the scene objects the transitions rely on; each tag or name must match an active
    /// object at this point, or the chained GetComponent call throws a NullReferenceException.
    /// </summary>
    void Start()
    {
        // Looked up by name, so renaming the castle object in the scene breaks every HP reset in
        // this class.
        enemyCastle = GameObject.Find("EnemyCastle").GetComponent<EnemyController>();
        m_Animator = GameObject.FindGameObjectWithTag("Fade").GetComponent<Animator>();
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
        createSoldierManager = GameObject.FindGameObjectWithTag("CreateSoldierManager").GetComponent<CreateSoldierManager>();

        // Makes sure no spawn coroutine runs until MonsterCR_Start is called for the first wave.
        MonsterRespawn.instance.AllMonsterCRStop();

        // The reincarnation button and stage banner stay hidden until a wave actually starts.
        reincarnation_Btn.SetActive(false);

        stageInfo.SetActive(false);
        isBoss = false;
    }

    /// <summary>
    /// Writes the current progress as a one-record list; only maxWave, currentWave and isStart are
    /// persisted, so every other field starts fresh on the next launch.
    /// </summary>
    public void Save()
    {
        List<GameSystemData> gameSystemDatas = new List<GameSystemData>();
        // The record is a ScriptableObject created at runtime, so it is built with CreateInstance
        // rather than with new.
        GameSystemData gameSystemData = ScriptableObject.CreateInstance<GameSystemData>();

        gameSystemData.maxWave = this.maxWave;
        gameSystemData.currentWave = this.currentWave;
        gameSystemData.isStart = this.isStart;

        gameSystemDatas.Add(gameSystemData);

        // Saves to the same path that Awake and Load check, so this file's presence is what marks
        // a game as already started.
        GameSystemDataIO.WriteGameSystemData(gameSystemDatas, Application.persistentDataPath + "/GameSystem.xml");
    }

    /// <summary>
    /// Restores progress when the save file exists and then applies the matching stage map; with no
    /// file it leaves the fields unchanged.
    /// </summary>
    public void Load()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/GameSystem.xml"))
        {
            path = Application.persistentDataPath + "/GameSystem.xml";
            // path was assigned just above, so this test always passes.
            if (path != null)
            {
                List<GameSystemData> gameSystemDatas = GameSystemDataIO.ReadGameSystemData(path);
                // Each record overwrites the same three fields, so with several records the last
                // one read wins; with none, the fields keep their earlier values but ChangeStage
                // still runs.
                for (int i = 0; i < gameSystemDatas.Count; i++)
                {
                    this.maxWave = gameSystemDatas[i].maxWave;
                    this.currentWave = gameSystemDatas[i].currentWave;
                    this.isStart = gameSystemDatas[i].isStart;
                }

                // Passes the freshly loaded wave so the map matches the restored progress.
                ChangeStage(currentWave);
            }
        }
    }

    /// <summary>
    /// Activates one of two stage maps and their images based on the wave passed in, not the field
    /// of the same name.
    /// </summary>
    public void ChangeStage(int currentWave)
    {
        // Waves 1..changeWave_Stage1 use stage 1 and waves above it up to 100000 use stage 2; a
        // wave outside both ranges, such as 0, leaves the current objects as they are.
        if (currentWave >= 1 && currentWave <= changeWave_Stage1)
        {
            stage1_map.gameObject.SetActive(true);
            stage2_map.gameObject.SetActive(false);

            stage1_Image.SetActive(true);
            stage2_Image.SetActive(false);
        }
        else if (currentWave > changeWave_Stage1 && currentWave <= 100000)
        {
            stage1_map.gameObject.SetActive(false);
            stage2_map.gameObject.SetActive(true);

            stage1_Image.SetActive(false);
            stage2_Image.SetActive(true);
        }
    }

    /// <summary>
    /// Sends the run back to wave 1 without saving: it resets the map and labels, shows the banner,
    /// and restores a full-health, hittable castle with the regular HP slider instead of the boss
    /// one.
    /// </summary>
    public void ResetCurrentStage()
    {
        currentWave = 1;

        ChangeStage(currentWave);

        stageText.text = "Stage " + currentWave;
        waveText.text = "Wave-" + currentWave;

        stageInfo.SetActive(true);

        // Revives the castle so it can take damage again; the collider is re-enabled below for the
        // same reason.
        enemyCastle.isDead = false;

        // Castle HP grows linearly with the wave: a defaultHp of 100 gives 300 at wave 1 and 1200
        // at wave 4.
        enemyCastle.maxHp = enemyCastle.defaultHp * currentWave * 3;
        enemyCastle.currentHp = enemyCastle.maxHp;

        enemyCastle.hpSlider.maxValue = enemyCastle.maxHp;
        enemyCastle.hpSlider.value = enemyCastle.currentHp;

        enemyCastle.boxCollider2D.enabled = true;

        // FindGameObjectWithTag returns only active objects, so this check skips the step when the
        // boss slider is already hidden and avoids calling GetComponent on null.
        if (GameObject.FindGameObjectWithTag("BossHpSlider") != null)
        {
            Slider bossHpSlider = GameObject.FindGameObjectWithTag("BossHpSlider").GetComponent<Slider>();
            bossHpSlider.gameObject.SetActive(false);
        }

        enemyCastle.hpSlider.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows only stageImages[num] and hides every other image; num must be a valid index,
    /// otherwise the first pass throws IndexOutOfRangeException, and with an empty array nothing
    /// happens.
    /// </summary>
    public void SetWaveImage(int num)
    {
        for (int i = 0; i < stageImages.Length; i++)
        {
            stageImages[i].SetActive(false);
            // Runs on every pass, but a later pass can hide only other indexes, so after the loop
            // num is the one image left active.
            stageImages[num].SetActive(true);
        }
    }

    /// <summary>
    /// Sets the label and the counter separately: num is what the label shows and count is what
    /// MonsterDecrease subtracts from; every call in this class passes the same value for both.
    /// </summary>
    public void MonsterCountTxt(int num, int count)
    {
        monsterCountText.text = string.Empty + num;
        monsterCount = count;
    }

    /// <summary>
    /// Subtracts from the running count and redraws the label; the count can fall below zero if
    /// more kills are reported than were set.
    /// </summary>
    public void MonsterDecrease(int num)
    {
        monsterCount -= num;
        monsterCountText.text = string.Empty + monsterCount;
    }

    /// <summary>
    /// Picks the wave size and spawn intervals from the last digit of the wave number, so the
    /// pattern repeats every ten waves: wave 7, 17 and 127 all get 70 monsters and 0.8 to 1.8
    /// second ground spawns.
    /// </summary>
    public void MonsterCreateTimeSetting(int lastNum)
    {
        // Cases 1 to 5 set only the ground interval, so the big, air and skill-air intervals keep
        // whatever values they last had; a digit 0 means the tenth wave of a band and gets the
        // largest count, 100.
        switch (lastNum)
        {
            case 1:
                MonsterCountTxt(10, 10);

                MonsterRespawn.instance.minCreateTime = 1.5f;
                MonsterRespawn.instance.maxCreateTime = 2.5f;

                break;
            case 2:
                MonsterCountTxt(20, 20);

                MonsterRespawn.instance.minCreateTime = 1.4f;
                MonsterRespawn.instance.maxCreateTime = 2.4f;
                break;
            case 3:
                MonsterCountTxt(30, 30);

                MonsterRespawn.instance.minCreateTime = 1.3f;
                MonsterRespawn.instance.maxCreateTime = 2.3f;
                break;
            case 4:
                MonsterCountTxt(40, 40);

                MonsterRespawn.instance.minCreateTime = 1.2f;
                MonsterRespawn.instance.maxCreateTime = 2.2f;
                break;
            case 5:
                MonsterCountTxt(50, 50);

                MonsterRespawn.instance.minCreateTime = 1.1f;
                MonsterRespawn.instance.maxCreateTime = 2.1f;
                break;
            // From the sixth wave of each band, the big, air and skill-air spawners get intervals
            // too, each shortened by 0.2 seconds per later wave.
            case 6:
                MonsterCountTxt(60, 60);

                MonsterRespawn.instance.minCreateTime = 1f;
                MonsterRespawn.instance.maxCreateTime = 2f;

                MonsterRespawn.instance.bigMinCreateTime = 4f;
                MonsterRespawn.instance.bigMaxCreateTime = 6f;

                MonsterRespawn.instance.airMinCreateTime = 5f;
                MonsterRespawn.instance.airMaxCreateTime = 7f;

                MonsterRespawn.instance.skillAirMinCreateTime = 5f;
                MonsterRespawn.instance.skillAirMaxCreateTime = 7f;
                break;
            case 7:
                MonsterCountTxt(70, 70);

                MonsterRespawn.instance.minCreateTime = 0.8f;
                MonsterRespawn.instance.maxCreateTime = 1.8f;

                MonsterRespawn.instance.bigMinCreateTime = 3.8f;
                MonsterRespawn.instance.bigMaxCreateTime = 5.8f;

                MonsterRespawn.instance.airMinCreateTime = 4.8f;
                MonsterRespawn.instance.airMaxCreateTime = 6.8f;

                MonsterRespawn.instance.skillAirMinCreateTime = 4.8f;
                MonsterRespawn.instance.skillAirMaxCreateTime = 6.8f;
                break;
            case 8:
                MonsterCountTxt(80, 80);

                MonsterRespawn.instance.minCreateTime = 0.6f;
                MonsterRespawn.instance.maxCreateTime = 1.6f;

                MonsterRespawn.instance.bigMinCreateTime = 3.6f;
                MonsterRespawn.instance.bigMaxCreateTime = 5.6f;

                MonsterRespawn.instance.airMinCreateTime = 4.6f;
                MonsterRespawn.instance.airMaxCreateTime = 6.6f;

                MonsterRespawn.instance.skillAirMinCreateTime = 4.6f;
                MonsterRespawn.instance.skillAirMaxCreateTime = 6.6f;
                break;
            case 9:
                MonsterCountTxt(90, 90);

                MonsterRespawn.instance.minCreateTime = 0.5f;
                MonsterRespawn.instance.maxCreateTime = 1.4f;

                MonsterRespawn.instance.bigMinCreateTime = 3.4f;
                MonsterRespawn.instance.bigMaxCreateTime = 5.4f;

                MonsterRespawn.instance.airMinCreateTime = 4.4f;
                MonsterRespawn.instance.airMaxCreateTime = 6.4f;

                MonsterRespawn.instance.skillAirMinCreateTime = 4.4f;
                MonsterRespawn.instance.skillAirMaxCreateTime = 6.4f;
                break;
            // Reached for waves ending in 0, such as 10, 40 or 200, which close a band.
            case 0:
                MonsterCountTxt(100, 100);

                MonsterRespawn.instance.minCreateTime = 0.5f;
                MonsterRespawn.instance.maxCreateTime = 1.2f;

                MonsterRespawn.instance.bigMinCreateTime = 3.2f;
                MonsterRespawn.instance.bigMaxCreateTime = 5.2f;

                MonsterRespawn.instance.airMinCreateTime = 4f;
                MonsterRespawn.instance.airMaxCreateTime = 6f;

                MonsterRespawn.instance.skillAirMinCreateTime = 4f;
                MonsterRespawn.instance.skillAirMaxCreateTime = 6f;
                break;
        }
    }

    /// <summary>
    /// Starts the current wave: it shows the banner, applies count and intervals by last digit,
    /// then picks spawn coroutines, labels, band image and button visibility from the band of ten
    /// that currentWave falls in.
    /// </summary>
    public void MonsterCR_Start()
    {
        stageInfo.SetActive(true);
        // Takes the last character of the decimal wave number, e.g. 37 becomes "37", then "7",
        // then 7, and MonsterCreateTimeSetting gives 70 monsters.
        MonsterCreateTimeSetting(int.Parse(this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1)));

        // Waves 1 to 20 start only the ground spawner; air and big spawners join from wave 21, and
        // the skill-air spawner from wave 51.
        if (currentWave >= 1 && currentWave <= 10)
        {
            // Coroutines are started by name on MonsterRespawn, so the name must match an
            // IEnumerator method there exactly; a mismatch is not caught at compile time.
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_1_10");

            waveText.text = "Wave-" + currentWave;

            // A wave ending in 0 would show "0 Round" from its last digit, so the band's final
            // wave is given "10 Round" explicitly.
            if (currentWave.Equals(10))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(0);

            // The button is hidden for the first band and for waves 11 to 19, shown at wave 20,
            // and shown for every wave from 21 on.
            reincarnation_Btn.SetActive(false);
        }
        else if (currentWave >= 11 && currentWave <= 20)
        {
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_11_20");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(20))
            {
                stageText.text = "10 Round";

                reincarnation_Btn.SetActive(true);
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";

                reincarnation_Btn.SetActive(false);
            }

            SetWaveImage(1);
        }
        else if (currentWave >= 21 && currentWave <= 30)
        {
            // From here on each band runs three or four spawn coroutines at once, all on
            // MonsterRespawn, and each is named so it can also be stopped by name.
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_21_30");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(30))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(2);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 31 && currentWave <= 40)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_31_40");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(40))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(3);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 41 && currentWave <= 50)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_41_50");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(50))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(4);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 51 && currentWave <= 60)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_51_60");

            // Waves 51 and higher add the skill-air spawner, whose interval comes from cases 6 to
            // 0 of MonsterCreateTimeSetting.
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(60))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(5);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 61 && currentWave <= 70)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_61_70");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(70))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(6);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 71 && currentWave <= 80)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_71_80");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(80))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(7);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 81 && currentWave <= 90)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_81_90");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(90))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(8);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 91 && currentWave <= 100)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_91_100");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(100))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(9);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 101 && currentWave <= 110)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_101_110");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(110))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(10);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 111 && currentWave <= 120)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_111_120");

            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(120))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(11);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 121 && currentWave <= 130)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_121_130");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(130))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(12);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 131 && currentWave <= 140)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_131_140");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(140))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(13);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 141 && currentWave <= 150)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_141_150");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(150))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(14);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 151 && currentWave <= 160)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_151_160");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(160))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(15);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 161 && currentWave <= 170)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_161_170");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(170))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(16);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 171 && currentWave <= 180)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_171_180");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(180))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(17);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 181 && currentWave <= 190)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_181_190");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            if (currentWave.Equals(190))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(18);

            reincarnation_Btn.SetActive(true);
        }
        else if (currentWave >= 191 && currentWave <= 1000000)
        {
            MonsterRespawn.instance.StartCoroutine("CreateAirMonster1");
            MonsterRespawn.instance.StartCoroutine("CreateBigMonster1");
            // Every wave from 191 up to 1000000 reuses the last band's ground spawner and image
            // index 19; waves above that range start no spawners at all.
            MonsterRespawn.instance.StartCoroutine("CreateMonster1_191_200");
            MonsterRespawn.instance.StartCoroutine("CreateSkillAirMonster1");

            waveText.text = "Wave-" + currentWave;

            // In this open-ended band only wave 200 is treated as the tenth round; other waves use
            // their last digit, as in the earlier bands.
            if (currentWave.Equals(200))
            {
                stageText.text = "10 Round";
            }
            else
            {
                stageText.text = this.currentWave.ToString().Substring(this.currentWave.ToString().Length - 1) + " Round";
            }

            SetWaveImage(19);

            reincarnation_Btn.SetActive(true);
        }
    }

    /// <summary>
    /// Moves on after a boss fight without changing the wave number: the same wave restarts once
    /// BossClearCR runs, and unlike WaveUp, enemies still on the field are not disabled and spawn
    /// coroutines are not stopped here.
    /// </summary>
    public void BossClear()
    {
        // Stays true until BossClearCR finishes, spanning the half-second fade.
        destroySkill = true;

        // The trigger starts the fade; the coroutine's 0.5 second wait lets the scene be reset
        // behind it.
        m_Animator.SetTrigger("fade");
        ResurrectionCoolTime.instance.Init();

        // The player's soldier object is known only through its layer, so the layer chooses which
        // of the three soldier controllers is revived; other layers, or a null player, skip the
        // revive.
        if (PlayerController.instance.player != null)
        {
            // Layers 10, 11 and 12 map to the sword, lancer and long-bow controllers held by
            // MySoldierManager.
            switch (PlayerController.instance.player.layer)
            {
                case 10:
                    mySoldierManager.swordController.gameObject.SetActive(true);

                    // Sword and lancer soldiers return to the shared respawn point, while the long
                    // bow uses its own startRespawnPoint below.
                    mySoldierManager.swordController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.swordController.currentHp = mySoldierManager.swordController.maxHp;
                    mySoldierManager.swordController.moveState = true;
                    mySoldierManager.swordController.attackState = false;
                    mySoldierManager.swordController.skill1State = false;

                    // Stopping before starting keeps a single Attack loop running even when the
                    // soldier was never stopped; the string form stops every coroutine of that
                    // name on this controller.
                    mySoldierManager.swordController.StopCoroutine("Attack");
                    mySoldierManager.swordController.StartCoroutine("Attack");

                    mySoldierManager.swordController.attackCr = false;
                    mySoldierManager.swordController.targets.Clear();
                    break;
                case 11:
                    mySoldierManager.lancerController.gameObject.SetActive(true);

                    mySoldierManager.lancerController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.lancerController.currentHp = mySoldierManager.lancerController.maxHp;
                    mySoldierManager.lancerController.moveState = true;
                    mySoldierManager.lancerController.attackState = false;
                    mySoldierManager.lancerController.skill1State = false;

                    mySoldierManager.lancerController.StopCoroutine("Attack");
                    mySoldierManager.lancerController.StartCoroutine("Attack");

                    mySoldierManager.lancerController.attackCr = false;
                    mySoldierManager.lancerController.targets.Clear();
                    break;
                case 12:
                    mySoldierManager.longBowController.gameObject.SetActive(true);

                    // The long-bow branch resets no skill1State, because only the sword and lancer
                    // branches have that field here.
                    mySoldierManager.longBowController.transform.position = mySoldierManager.longBowController.startRespawnPoint;
                    mySoldierManager.longBowController.currentHp = mySoldierManager.longBowController.maxHp;
                    mySoldierManager.longBowController.moveState = true;
                    mySoldierManager.longBowController.attackState = false;

                    mySoldierManager.longBowController.StopCoroutine("Attack");
                    mySoldierManager.longBowController.StartCoroutine("Attack");

                    mySoldierManager.longBowController.attackCr = false;
                    mySoldierManager.longBowController.targets.Clear();
                    break;
            }
        }

        // Every castle defender drops its target list and current target so it does not keep
        // aiming at enemies from the finished fight; a null entry is skipped.
        GameObject[] castleBows = GameObject.FindGameObjectsWithTag("CastleBow");

        for (int i = 0; i < castleBows.Length; i++)
        {
            if (castleBows[i] != null)
            {
                castleBows[i].GetComponent<CastleBowController>().allTargets.Clear();
                castleBows[i].GetComponent<CastleBowController>().enemyTarget = null;
                castleBows[i].GetComponent<CastleBowController>().attackState = false;
            }
        }

        GameObject castleWizardF = GameObject.FindGameObjectWithTag("CastleWizardF");

        if (castleWizardF != null)
        {
            castleWizardF.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardF.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardF.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleWizardT = GameObject.FindGameObjectWithTag("CastleWizardT");

        if (castleWizardT != null)
        {
            castleWizardT.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardT.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardT.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleMusket = GameObject.FindGameObjectWithTag("CastleMusket");

        if (castleMusket != null)
        {
            castleMusket.GetComponent<CastleMusketController>().allTargets.Clear();
            castleMusket.GetComponent<CastleMusketController>().enemyTarget = null;
            castleMusket.GetComponent<CastleMusketController>().attackState = false;
        }

        // No null check here: an active object tagged "BossHpSlider" must exist when BossClear
        // runs, or GetComponent on the null result throws.
        Slider bossHpSlider = GameObject.FindGameObjectWithTag("BossHpSlider").GetComponent<Slider>();
        bossHpSlider.gameObject.SetActive(false);

        // Started by name on this component, so deactivating or destroying this object cancels the
        // pending reset.
        StartCoroutine("BossClearCR");
    }

    /// <summary>
    /// Ends the current wave as won: it records progress, stops spawning, clears the field, revives
    /// the player's soldier, and then WaveUPCR raises the wave and starts the next one.
    /// </summary>
    public void WaveUp()
    {
        // Records the wave that was just cleared, e.g. clearing wave 5 with maxWave 4 sets it to
        // 5, and then WaveUPCR moves on to wave 6.
        if (this.maxWave < this.currentWave)
        {
            this.maxWave = this.currentWave;
        }

        // Raised before enemies are removed and kept up through the fade; WaveUPCR lowers it
        // again.
        destroySkill = true;
        MonsterRespawn.instance.AllMonsterCRStop();

        // FindGameObjectsWithTag returns only active objects, so pooled enemies that are already
        // inactive are not visited.
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i] != null)
            {
                // Enemies already marked dead are left alone, as are objects on layer 30 below.
                if (enemys[i].GetComponent<EnemyController>().isDead == false)
                {
                    if (enemys[i].activeSelf.Equals(true))
                    {
                        if (enemys[i].layer.Equals(30) == false)
                        {
                            // PushObjectPool is stopped before deactivation so that no pending
                            // return-to-pool step runs later on an object that has already been
                            // hidden here.
                            enemys[i].GetComponent<EnemyController>().StopCoroutine("PushObjectPool");
                            enemys[i].SetActive(false);
                        }
                    }
                }
            }
        }

        // The fade starts only after the field is cleared, so the half-second wait in WaveUPCR
        // begins from this trigger.
        m_Animator.SetTrigger("fade");

        // Same revive as in BossClear: the player's layer picks which soldier is restored at full
        // HP and with its Attack loop restarted.
        if (PlayerController.instance.player != null)
        {
            switch (PlayerController.instance.player.layer)
            {
                case 10:
                    mySoldierManager.swordController.gameObject.SetActive(true);

                    mySoldierManager.swordController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.swordController.currentHp = mySoldierManager.swordController.maxHp;
                    mySoldierManager.swordController.moveState = true;
                    mySoldierManager.swordController.attackState = false;
                    mySoldierManager.swordController.skill1State = false;

                    mySoldierManager.swordController.StopCoroutine("Attack");
                    mySoldierManager.swordController.StartCoroutine("Attack");

                    mySoldierManager.swordController.attackCr = false;
                    mySoldierManager.swordController.targets.Clear();
                    break;
                case 11:
                    mySoldierManager.lancerController.gameObject.SetActive(true);

                    mySoldierManager.lancerController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.lancerController.currentHp = mySoldierManager.lancerController.maxHp;
                    mySoldierManager.lancerController.moveState = true;
                    mySoldierManager.lancerController.attackState = false;
                    mySoldierManager.lancerController.skill1State = false;

                    mySoldierManager.lancerController.StopCoroutine("Attack");
                    mySoldierManager.lancerController.StartCoroutine("Attack");

                    mySoldierManager.lancerController.attackCr = false;
                    mySoldierManager.lancerController.targets.Clear();
                    break;
                case 12:
                    mySoldierManager.longBowController.gameObject.SetActive(true);

                    mySoldierManager.longBowController.transform.position = mySoldierManager.longBowController.startRespawnPoint;
                    mySoldierManager.longBowController.currentHp = mySoldierManager.longBowController.maxHp;
                    mySoldierManager.longBowController.moveState = true;
                    mySoldierManager.longBowController.attackState = false;

                    mySoldierManager.longBowController.StopCoroutine("Attack");
                    mySoldierManager.longBowController.StartCoroutine("Attack");

                    mySoldierManager.longBowController.attackCr = false;
                    mySoldierManager.longBowController.targets.Clear();
                    break;
            }
        }

        // Each defender drops its targets, which would otherwise point at the enemies just
        // deactivated above.
        GameObject[] castleBows = GameObject.FindGameObjectsWithTag("CastleBow");

        for (int i = 0; i < castleBows.Length; i++)
        {
            if (castleBows[i] != null)
            {
                castleBows[i].GetComponent<CastleBowController>().allTargets.Clear();
                castleBows[i].GetComponent<CastleBowController>().enemyTarget = null;
                castleBows[i].GetComponent<CastleBowController>().attackState = false;
            }
        }

        GameObject castleWizardF = GameObject.FindGameObjectWithTag("CastleWizardF");

        if (castleWizardF != null)
        {
            castleWizardF.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardF.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardF.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleWizardT = GameObject.FindGameObjectWithTag("CastleWizardT");

        if (castleWizardT != null)
        {
            castleWizardT.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardT.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardT.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleMusket = GameObject.FindGameObjectWithTag("CastleMusket");

        if (castleMusket != null)
        {
            castleMusket.GetComponent<CastleMusketController>().allTargets.Clear();
            castleMusket.GetComponent<CastleMusketController>().enemyTarget = null;
            castleMusket.GetComponent<CastleMusketController>().attackState = false;
        }

        // The wave number changes only inside this coroutine, so for the first half second after
        // WaveUp, currentWave still holds the wave that was cleared.
        StartCoroutine("WaveUPCR");
    }

    /// <summary>
    /// Rebuilds the same wave after a boss clear: it refills player and castle HP, restarts
    /// spawning, saves, and puts the UI back into attack mode.
    /// </summary>
    IEnumerator BossClearCR()
    {
        // Waits for the fade triggered in BossClear before the scene is reset behind it.
        yield return new WaitForSeconds(0.5f);

        // Init runs again here after BossClear already called it, so the cooldown is reset once
        // more after the wait.
        ResurrectionCoolTime.instance.Init();
        CameraHandler.instance.CameraStartPosition();

        PlayerController.instance.isDead = false;

        PlayerController.instance.currentHp = PlayerController.instance.maxHp;

        PlayerController.instance.hpSlider.maxValue = PlayerController.instance.maxHp;
        PlayerController.instance.hpSlider.value = PlayerController.instance.currentHp;

        // The wave number is not changed here, so the castle gets the same HP as before, defaultHp
        // * currentWave * 3.
        enemyCastle.isDead = false;

        enemyCastle.maxHp = enemyCastle.defaultHp * currentWave * 3;
        enemyCastle.currentHp = enemyCastle.maxHp;

        enemyCastle.hpSlider.maxValue = enemyCastle.maxHp;
        enemyCastle.hpSlider.value = enemyCastle.currentHp;

        // Starts spawning before saving, so a save written here already reflects a running wave.
        MonsterCR_Start();

        // Saving after a boss clear stores the unchanged wave and the maxWave as it was before.
        Save();

        // Lowered only at the end, so destroySkill spans both the fade and the reset.
        destroySkill = false;

        monsterCountText.gameObject.SetActive(true);

        // Repositions the button and forces attack mode, unlike WaveDownCR, which keeps whichever
        // mode was active.
        StateMode.instance.NoDieBtnPosition();
        StateMode.instance.AttackMode();
    }

    /// <summary>
    /// Advances to the next wave once the fade has run, then refills HP, scales the castle to the
    /// new wave, restarts spawning, saves, and reports the clear to achievements.
    /// </summary>
    IEnumerator WaveUPCR()
    {
        yield return new WaitForSeconds(0.5f);

        ResurrectionCoolTime.instance.Init();
        CameraHandler.instance.CameraStartPosition();

        // The increment happens before ChangeStage and the castle HP step, so both use the new
        // wave; e.g. going from 50 to 51 with changeWave_Stage1 = 50 switches to stage 2.
        currentWave++;

        // Only the maps and images change here; the labels and band image are set inside
        // MonsterCR_Start.
        ChangeStage(currentWave);

        PlayerController.instance.isDead = false;

        PlayerController.instance.currentHp = PlayerController.instance.maxHp;

        PlayerController.instance.hpSlider.maxValue = PlayerController.instance.maxHp;
        PlayerController.instance.hpSlider.value = PlayerController.instance.currentHp;

        enemyCastle.isDead = false;

        // The castle scales to the new wave, e.g. a defaultHp of 100 gives 1500 at wave 5 and 1800
        // at wave 6.
        enemyCastle.maxHp = enemyCastle.defaultHp * currentWave * 3;
        enemyCastle.currentHp = enemyCastle.maxHp;

        enemyCastle.hpSlider.maxValue = enemyCastle.maxHp;
        enemyCastle.hpSlider.value = enemyCastle.currentHp;

        // Configures counts and intervals and starts the spawn coroutines for the new wave number.
        MonsterCR_Start();

        // Saves after the increment, so a restart resumes at the new wave rather than the cleared
        // one.
        Save();

        destroySkill = false;

        // Receives the new wave number, one above the wave that was actually cleared.
        AchievementsManager.instance.QRoundClear(this.currentWave);
    }

    /// <summary>
    /// Ends the current wave as lost: it stops spawning, clears living enemies and defender
    /// targets, then WaveDownCR drops back one wave, revives player and castle, and starts that
    /// wave again.
    /// </summary>
    public void WaveDown()
    {
        destroySkill = true;
        MonsterRespawn.instance.AllMonsterCRStop();

        // Same sweep as in WaveUp: living, active enemies not on layer 30 have PushObjectPool
        // stopped and are hidden.
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i] != null)
            {
                if (enemys[i].GetComponent<EnemyController>().isDead == false)
                {
                    if (enemys[i].activeSelf.Equals(true))
                    {
                        if (enemys[i].layer.Equals(30) == false)
                        {
                            enemys[i].GetComponent<EnemyController>().StopCoroutine("PushObjectPool");
                            enemys[i].SetActive(false);
                        }
                    }
                }
            }
        }

        // Defenders drop their targets, since the enemies they pointed at were just hidden.
        GameObject[] castleBows = GameObject.FindGameObjectsWithTag("CastleBow");

        for (int i = 0; i < castleBows.Length; i++)
        {
            if (castleBows[i] != null)
            {
                castleBows[i].GetComponent<CastleBowController>().allTargets.Clear();
                castleBows[i].GetComponent<CastleBowController>().enemyTarget = null;
                castleBows[i].GetComponent<CastleBowController>().attackState = false;
            }
        }

        GameObject castleWizardF = GameObject.FindGameObjectWithTag("CastleWizardF");

        if (castleWizardF != null)
        {
            castleWizardF.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardF.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardF.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleWizardT = GameObject.FindGameObjectWithTag("CastleWizardT");

        if (castleWizardT != null)
        {
            castleWizardT.GetComponent<CastleWizardController>().allTargets.Clear();
            castleWizardT.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardT.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleMusket = GameObject.FindGameObjectWithTag("CastleMusket");

        if (castleMusket != null)
        {
            castleMusket.GetComponent<CastleMusketController>().allTargets.Clear();
            castleMusket.GetComponent<CastleMusketController>().enemyTarget = null;
            castleMusket.GetComponent<CastleMusketController>().attackState = false;
        }

        // The fade here comes after the castle units are reset and before the soldier is revived,
        // which WaveDownCR does after its wait.
        m_Animator.SetTrigger("fade");
        StartCoroutine("WaveDownCR");
    }

    /// <summary>
    /// Reverses one wave after a loss: it revives the soldier, lowers the wave, restores attack or
    /// defence mode if the player died, refills player and castle HP, hides the boss slider,
    /// restarts spawning and saves.
    /// </summary>
    IEnumerator WaveDownCR()
    {
        // Waits for the fade triggered in WaveDown so the revive and stage change happen behind
        // it.
        yield return new WaitForSeconds(0.5f);

        ResurrectionCoolTime.instance.Init();

        // Same layer-based revive as in WaveUp, but it runs after the wait instead of before it.
        if (PlayerController.instance.player != null)
        {
            switch (PlayerController.instance.player.layer)
            {
                case 10:
                    mySoldierManager.swordController.gameObject.SetActive(true);

                    mySoldierManager.swordController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.swordController.currentHp = mySoldierManager.swordController.maxHp;
                    mySoldierManager.swordController.moveState = true;
                    mySoldierManager.swordController.attackState = false;
                    mySoldierManager.swordController.skill1State = false;

                    mySoldierManager.swordController.StopCoroutine("Attack");
                    mySoldierManager.swordController.StartCoroutine("Attack");

                    mySoldierManager.swordController.attackCr = false;
                    mySoldierManager.swordController.targets.Clear();
                    break;
                case 11:
                    mySoldierManager.lancerController.gameObject.SetActive(true);

                    mySoldierManager.lancerController.transform.position = mySoldierManager.respawnPoint.transform.position;
                    mySoldierManager.lancerController.currentHp = mySoldierManager.lancerController.maxHp;
                    mySoldierManager.lancerController.moveState = true;
                    mySoldierManager.lancerController.attackState = false;
                    mySoldierManager.lancerController.skill1State = false;

                    mySoldierManager.lancerController.StopCoroutine("Attack");
                    mySoldierManager.lancerController.StartCoroutine("Attack");

                    mySoldierManager.lancerController.attackCr = false;
                    mySoldierManager.lancerController.targets.Clear();
                    break;
                case 12:
                    mySoldierManager.longBowController.gameObject.SetActive(true);

                    mySoldierManager.longBowController.transform.position = mySoldierManager.longBowController.startRespawnPoint;
                    mySoldierManager.longBowController.currentHp = mySoldierManager.longBowController.maxHp;
                    mySoldierManager.longBowController.moveState = true;
                    mySoldierManager.longBowController.attackState = false;

                    mySoldierManager.longBowController.StopCoroutine("Attack");
                    mySoldierManager.longBowController.StartCoroutine("Attack");

                    mySoldierManager.longBowController.attackCr = false;
                    mySoldierManager.longBowController.targets.Clear();
                    break;
            }
        }

        // Wave 1 is the floor, so losing on wave 1 replays wave 1; e.g. losing on wave 51 with
        // changeWave_Stage1 = 50 returns to 50 and switches back to stage 1.
        if (currentWave > 1)
        {
            currentWave--;

            ChangeStage(currentWave);
        }

        // Checked before isDead is cleared below, so the mode buttons are refreshed only when the
        // player had actually died.
        if (PlayerController.instance.isDead.Equals(true))
        {
            StateMode.instance.NoDieBtnPosition();

            // Re-applies whichever mode was already active instead of forcing attack mode, as
            // BossClearCR does.
            if (StateMode.instance.attackMode.Equals(true))
            {
                StateMode.instance.AttackMode();
            }
            else
            {
                StateMode.instance.DefenceMode();
            }
        }

        // Cleared after the death check above so that the check still sees the player's death.
        PlayerController.instance.isDead = false;

        PlayerController.instance.currentHp = PlayerController.instance.maxHp;

        PlayerController.instance.hpSlider.maxValue = PlayerController.instance.maxHp;
        PlayerController.instance.hpSlider.value = PlayerController.instance.currentHp;

        // Uses the CreateSoldierManager singleton to refresh its life icon after the revive.
        CreateSoldierManager.instance.ChangeLiveIcon();

        // This is the only place in the class that resets treasureCheck.
        treasureCheck = false;

        enemyCastle.isDead = false;

        // Uses the already lowered wave, e.g. dropping from wave 6 to 5 with a defaultHp of 100
        // gives the castle 1500 HP.
        enemyCastle.maxHp = enemyCastle.defaultHp * currentWave * 3;
        enemyCastle.currentHp = enemyCastle.maxHp;

        enemyCastle.hpSlider.maxValue = enemyCastle.maxHp;
        enemyCastle.hpSlider.value = enemyCastle.currentHp;

        // The collider and the HP slider are turned back on in case a boss fight left the castle
        // untargetable or showing the boss slider.
        enemyCastle.boxCollider2D.enabled = true;

        // The boss slider is hidden only if it is still active, since FindGameObjectWithTag cannot
        // see inactive objects.
        if (GameObject.FindGameObjectWithTag("BossHpSlider") != null)
        {
            Slider bossHpSlider = GameObject.FindGameObjectWithTag("BossHpSlider").GetComponent<Slider>();
            bossHpSlider.gameObject.SetActive(false);
        }

        enemyCastle.hpSlider.gameObject.SetActive(true);

        // Restarts the spawners for the lowered wave, including its labels, band image and
        // reincarnation button.
        MonsterCR_Start();

        // Saves the lowered currentWave, while maxWave keeps the best wave reached.
        Save();

        // Lowered last, after spawning restarts and the save is written.
        destroySkill = false;

        // Brings back the monster count label, which MonsterCR_Start refilled through
        // MonsterCreateTimeSetting.
        monsterCountText.gameObject.SetActive(true);
    }
}
