/*
 * Keeps the player's currencies, hit points and chosen soldier, saves them to an XML file under
 * persistentDataPath and to a user record in a Firebase database, and applies damage from enemy
 * triggers. Start first loads the saved id and currencies with GoldLoad, then CreateID either
 * shows that id or draws a random seven-digit one that is not yet a key under "Users" and writes a
 * zeroed cloud record for it. After looking up tagged scene objects, Start runs the Hp coroutine
 * every frame and the GoldSave coroutine every 10 seconds. CharacterLoad reads the same file again
 * to spawn the saved soldier prefab through CreateSoldierManager and MySoldierManager.
 * PlayerDataIO writes and reads one element per PlayerData with all values as string attributes,
 * so the soldier survives only as its GameObject name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

using UnityEngine.Rendering;
using System;

using UnityEngine.Events;
using UnityEngine.Advertisements;

using System.Xml;
using System.Xml.Serialization;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

/// <summary>
/// Player의 컨트롤러 정의
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Root of the default Firebase database, taken in Start; CloudSave writes under its "Users"
    /// child.
    /// </summary>
    public DatabaseReference reference;

    private string path;

    /// <summary>
    /// Holds the prefab from CreateSoldierManager, not the spawned copy. Save writes nothing while
    /// this is null, and its name is what the save file records.
    /// </summary>
    public GameObject player;   // 현재 Player 프리팹 담는 변수

    /// <summary>
    /// Empty until GoldLoad reads a saved value or CreateID generates one; it is the key of this
    /// user's node under "Users".
    /// </summary>
    public string id;
    /// <summary>
    /// Copied from the spawned soldier's controller in CharacterLoad.
    /// </summary>
    public string ratings;

    /// <summary>
    /// Saved and loaded with the currencies; Awake sets it to 0, and CreateID sets it to 0 again
    /// when an id already exists.
    /// </summary>
    public int bugReward;    // bug 변수

    [Header("Health")]
    public Slider hpSlider;
    public int maxHp;
    /// <summary>
    /// Lowered by TakeDamage, clamped to 0 by the Hp coroutine and capped at maxHp by DotRecovery.
    /// </summary>
    public int currentHp;   //  Player의 체력

    /// <summary>
    /// HP added on each one-second tick of DotRecovery.
    /// </summary>
    public int recoveryAmount;
    /// <summary>
    /// Number of ticks one DotRecovery run makes.
    /// </summary>
    public int recoveryCount;

    public int t_recoveryAmount;

    /// <summary>
    /// Set by TakeDamage when HP reaches 0; while true, trigger hits and self-healing are skipped.
    /// </summary>
    public bool isDead = false; // Player의 죽음 

    /// <summary>
    /// Raised by ReincarnationCountUP and kept in the save file.
    /// </summary>
    public int reincarnationCount;  // Player의 부활 횟수

    /// <summary>
    /// Changed through SetGoldText so that the label stays in step with the value.
    /// </summary>
    public int gold;    // Player의 골드

    public Text goldText;

    public int diamond;

    public Text diamondText;

    public int honor;

    public Text honorText;

    //플레이어 정보
    public Text tempID;

    private MySoldierManager mySoldierManager;

    public SwordController swordController; // 칼잡이 컨트롤러
    public LancerController lancerController;   // 창병 컨트롤러
    public LongBowController longBowController; // 장궁병 컨트롤러

    /// <summary>
    /// Found by tag in Start.
    /// </summary>
    public Transform mySoldiersTr;  // Player의 죽은후 아군이 리스폰 되는 부모객체의 위치

    public int addGold;

    #region Singleton
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is the one kept.
    /// </summary>
    public static PlayerController instance; // PlayerController 참조 변수

    #endregion

    /// <summary>
    /// First Slot under the "BottomSlots" object; CharacterLoad shows the soldier's job image in
    /// it.
    /// </summary>
    Slot bottomSlot;

    /// <summary>
    /// 생성되기전 인스턴스 및 변수 초기화
    /// </summary>
    void Awake()
    {
        // Set in Awake, which runs before any Start in the scene, so other scripts can use
        // instance from their own Start.
        instance = this;
        bugReward = 0;
    }

    /// <summary>
    /// 생성되고 값 초기화 함수
    /// </summary>
    void Start()
    {
        // Configures the editor connection of the default Firebase app before the root reference
        // is taken.
        FirebaseApp app = FirebaseApp.DefaultInstance;

        FirebaseEditorExtensions.SetEditorDatabaseUrl(
            FirebaseApp.DefaultInstance,
            "https://YOUR_DATABASE.firebaseio.com/");

        FirebaseEditorExtensions.SetEditorP12FileName(app, "YOUR_P12_FILE.p12");
        FirebaseEditorExtensions.SetEditorServiceAccountEmail(app, "YOUR_SERVICE_ACCOUNT_EMAIL");
        FirebaseEditorExtensions.SetEditorP12Password(app, "YOUR_P12_PASSWORD");

        FirebaseEditorExtensions.SetEditorDatabaseUrl(
            FirebaseApp.DefaultInstance,
            "https://YOUR_DATABASE.firebaseio.com/");

        // Later calls through reference use the database set up above.
        reference = FirebaseDatabase.DefaultInstance.RootReference;

        // GoldLoad has to come before CreateID: a saved id makes CreateID just display it instead
        // of generating a new one.
        GoldLoad();
        CreateID();

        // Each lookup needs an active object with the tag in the scene; if none is found, the
        // member access on the null result throws.
        bottomSlot = GameObject.FindGameObjectWithTag("BottomSlots").GetComponentInChildren<Slot>();   // 밑에 슬롯 컴포넌트 참조

        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();   // 해당 태그의 매니저 스크립트 참조

        mySoldiersTr = GameObject.FindGameObjectWithTag("MySoldiers").transform;    // 해당 태그의 아군 배열 Transform

        // Refreshes the gold label after the load above.
        GetGoldText();

        // Started by name, so these strings must match the coroutine method names.
        StartCoroutine("Hp");
        StartCoroutine("GoldSave");
    }

    /// <summary>
    /// 해당 트리거 충돌 시
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag of the other collider selects which component supplies the damage.
        switch (collision.gameObject.tag)
        {
            case "EnemyAttack":

                if (isDead.Equals(false) && collision.gameObject != null)
                {
                    // GetComponentInParent searches the collider's own object and then its
                    // ancestors for the EnemyController.
                    TakeDamage(collision.GetComponentInParent<EnemyController>().damage);
                }

                break;
            case "Tornado":

                if (isDead.Equals(false))
                {
                    TakeDamage(collision.GetComponent<SkillTornadoController>().damage);
                }

                break;
            case "Feather":

                if (isDead.Equals(false))
                {
                    TakeDamage(collision.GetComponent<FeatherAttack>().damage);

                    // The feather goes back to BulletObjectPool under its poolItemName only when
                    // it hit a living player.
                    Singleton<BulletObjectPool>.Instance.PushToPool(collision.GetComponent<FeatherAttack>().poolItemName, collision.GetComponent<FeatherAttack>().gameObject);
                }
                
                break;
        }

        // Checked after the switch: an EnemySkill object's name picks which of the three skill
        // damage values of its EnemyController applies, with the Lion and Gorilla skills using the
        // same 1, 2, 3 mapping. Any other name deals no damage.
        if (collision.gameObject.CompareTag("EnemySkill") && isDead.Equals(false))
        {
            if (collision.gameObject.name.Equals("LionSkill1"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage1);
            else if (collision.gameObject.name.Equals("LionSkill2"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage2);
            else if (collision.gameObject.name.Equals("LionSkill3"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage3);
            else if (collision.gameObject.name.Equals("GorillaSkill1"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage1);
            else if (collision.gameObject.name.Equals("GorillaSkill2"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage2);
            else if (collision.gameObject.name.Equals("GorillaSkill3"))
                TakeDamage(collision.GetComponentInParent<EnemyController>().skillDamage3);
        }

    }

    public void CreateID()
    {
        // Generates an id only when none was loaded; otherwise it just shows the existing one.
        if (id.Equals(string.Empty))
        {
            // Range with int bounds excludes the upper bound, so the result is 1000000 to 9999999.
            int ranId = UnityEngine.Random.Range(1000000, 10000000);

            // Reads the whole "Users" node to test whether the candidate is taken. The
            // continuation runs through the current synchronization context, which puts it back on
            // Unity's main thread, where tempID.text and other Unity objects can be touched.
            FirebaseDatabase.DefaultInstance.GetReference("Users").GetValueAsync().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Debug.Log("로드 실패");
                }
                else if (task.IsCompleted)
                {
                    // Reached only when the read did not fail.
                    DataSnapshot snapshot = task.Result;

                    {
                        // A node with children comes back as a dictionary keyed by child key;
                        // Value is null when "Users" does not exist yet.
                        IDictionary dictUser = (IDictionary)snapshot.Value;

                        // The non-generic IDictionary indexer returns null for a missing key
                        // instead of throwing, so null here means the candidate id is free.
                        if (dictUser != null && dictUser[ranId.ToString()] != null)
                        {
                            ranId = UnityEngine.Random.Range(1000000, 10000000);

                            // On a clash, CreateID runs again from the top, drawing a new number
                            // and reading "Users" again.
                            CreateID();
                        }
                        else
                        {
                            id = ranId.ToString();

                            // The new cloud record starts with job "0" and every number at zero.
                            CloudSave(id, "0", 0, 0, 0, 0, 0, 0);

                            // Runs on the main thread because of the scheduler passed to
                            // ContinueWith.
                            tempID.text =  "ID : " + id;
                        }                        
                    }
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
        else
        {
            // Shows the id that GoldLoad loaded.
            tempID.text = "ID : " + id;
            bugReward = 0;
        }
    }

    /// <summary>
    /// Turns the values into JSON with JsonUtility and replaces the whole node under "Users" named
    /// by the id field. The returned task is not awaited, so the method returns before the write
    /// finishes.
    /// </summary>
    public void CloudSave(string userId, string job, int gold, int honor, int dia, int rc, int currentStage, int maxStage)
    {
        CloudSaveData userData = new CloudSaveData(userId, job, gold, honor, dia, rc, currentStage, maxStage);

        string toJsonData = JsonUtility.ToJson(userData);

        reference.Child("Users").Child(id).SetRawJsonValueAsync(toJsonData);
    }

    /// <summary>
    /// 부활 횟수 증가
    /// </summary>
    public void ReincarnationCountUP()
    {
        // Only counts up; the new value reaches disk on the next Save.
        reincarnationCount++;
    }

    /// <summary>
    /// 골드 데이터 저장
    /// </summary>
    public void Save()
    {
        // Nothing is written until player is set, which CharacterLoad does. The data goes in a
        // one-element list because PlayerDataIO writes lists.
        if (player != null)
        {
            List<PlayerData> data = new List<PlayerData>();

            // PlayerData is a ScriptableObject, so it is made with CreateInstance and destroyed
            // once the file has been written.
            PlayerData playerData = ScriptableObject.CreateInstance<PlayerData>();

            playerData.id = id;
            playerData.reincarnationCount = reincarnationCount;
            playerData.gold = gold;
            playerData.diamond = diamond;
            playerData.honor = honor;
            playerData.player = player;
            playerData.bugReward = bugReward;

            data.Add(playerData);

            // GoldLoad and CharacterLoad read this same path; every Save replaces the whole file.
            PlayerDataIO.WritePlayerData(data, Application.persistentDataPath + "/Player.xml");
            // Destroys only the temporary data object; the prefab in player is left alone.
            Destroy(playerData);
        }
    }

    /// <summary>
    /// Returns, without changing gold, a reward of wave times tier plus a tenth of that product,
    /// where tier is the highest listed threshold the current wave has reached. For example, wave
    /// 250 uses tier 200: 250*200 = 50000, plus 50000/10 = 5000, gives 55000. Wave 15 uses tier 10:
    /// 150 + 15 = 165. Waves below 10 give 0.
    /// </summary>
    public int Reincarnation()
    {
        int goldInputAmount = 0;

        // The thresholds are tested from highest to lowest, so the first match is the highest tier
        // reached.
        if (GameSystem.instance.currentWave >= 500)
        {
            goldInputAmount = GameSystem.instance.currentWave * 500 + ((GameSystem.instance.currentWave * 500) / 10);
        }
        else if (GameSystem.instance.currentWave >= 400)
        {
            goldInputAmount = GameSystem.instance.currentWave * 400 + ((GameSystem.instance.currentWave * 400) / 10);
        }
        else if (GameSystem.instance.currentWave >= 300)
        {
            goldInputAmount = GameSystem.instance.currentWave * 300 + ((GameSystem.instance.currentWave * 300) / 10);
        }
        else if (GameSystem.instance.currentWave >= 200)
        {
            goldInputAmount = GameSystem.instance.currentWave * 200 + ((GameSystem.instance.currentWave * 200) / 10);
        }
        else if (GameSystem.instance.currentWave >= 180)
        {
            goldInputAmount = GameSystem.instance.currentWave * 180 + ((GameSystem.instance.currentWave * 180) / 10);
        }
        else if (GameSystem.instance.currentWave >= 160)
        {
            goldInputAmount = GameSystem.instance.currentWave * 160 + ((GameSystem.instance.currentWave * 160) / 10);
        }
        else if (GameSystem.instance.currentWave >= 140)
        {
            goldInputAmount = GameSystem.instance.currentWave * 140 + ((GameSystem.instance.currentWave * 140) / 10);
        }
        else if (GameSystem.instance.currentWave >= 120)
        {
            goldInputAmount = GameSystem.instance.currentWave * 120 + ((GameSystem.instance.currentWave * 120) / 10);
        }
        else if (GameSystem.instance.currentWave >= 100)
        {
            goldInputAmount = GameSystem.instance.currentWave * 100 + ((GameSystem.instance.currentWave * 100) / 10);
        }
        else if (GameSystem.instance.currentWave >= 80)
        {
            goldInputAmount = GameSystem.instance.currentWave * 80 + ((GameSystem.instance.currentWave * 80) / 10);
        }
        else if (GameSystem.instance.currentWave >= 60)
        {
            goldInputAmount = GameSystem.instance.currentWave * 60 + ((GameSystem.instance.currentWave * 60) / 10);
        }
        else if (GameSystem.instance.currentWave >= 40)
        {
            goldInputAmount = GameSystem.instance.currentWave * 40 + ((GameSystem.instance.currentWave * 40) / 10);
        }
        else if (GameSystem.instance.currentWave >= 20)
        {
            goldInputAmount = GameSystem.instance.currentWave * 20 + ((GameSystem.instance.currentWave * 20) / 10);
        }
        else if (GameSystem.instance.currentWave >= 10)
        {
            // Integer division drops the remainder of the tenth; wave 10 gives 100 + 10 = 110.
            goldInputAmount = GameSystem.instance.currentWave * 10 + ((GameSystem.instance.currentWave * 10) / 10);
        }

        return goldInputAmount;
    }

    /// <summary>
    /// 10초마다 저장
    /// </summary>
    IEnumerator GoldSave()
    {
        // Saves right away and then every 10 seconds while the object is active. WaitForSeconds
        // counts scaled time, so a time scale of 0 stops the saves.
        while (true)
        {
            Save();

            yield return new WaitForSeconds(10f);
        }
    }

    public void GoldLoad()
    {
        // With no save file, every field keeps its inspector or default value.
        if (File.Exists(Application.persistentDataPath + "/Player.xml"))
        {
            path = Application.persistentDataPath + "/Player.xml";

            if (path != null)
            {
                List<PlayerData> data = PlayerDataIO.ReadPlayerData(path);

                // Each entry overwrites the fields, so the last one wins; Save writes only one.
                for (int i = 0; i < data.Count; i++)
                {
                    id = data[i].id;
                    reincarnationCount = data[i].reincarnationCount;
                    gold = data[i].gold;
                    diamond = data[i].diamond;
                    honor = data[i].honor;
                    bugReward = data[i].bugReward;
                    // ReadPlayerData makes a scene GameObject named after the saved soldier; only
                    // the numbers are needed here, so it is destroyed.
                    Destroy(data[i].player);

                    // Labels are refreshed from the values just loaded.
                    GetGoldText();
                    GetDiamondText();
                    GetHonorText();
                }
            }
        }
    }

    /// <summary>
    /// Reads the save file again and spawns the soldier whose prefab name matches the stored name.
    /// The nine branches do the same steps and differ only in the prefab and in which controller
    /// type and fields they fill.
    /// </summary>
    public void CharacterLoad()
    {
        if (File.Exists(Application.persistentDataPath + "/Player.xml"))
        {
            path = Application.persistentDataPath + "/Player.xml";

            if (path != null)
            {
                List<PlayerData> data = PlayerDataIO.ReadPlayerData(path);

                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].player.name.Equals("OneSwordNormal"))
                    {
                        // The clone becomes the live soldier, while player keeps the prefab
                        // itself. Instantiate appends "(Clone)" to a copy's name, so only the
                        // prefab's name matches the stored names on the next Save and load.
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.oneSword_N);

                        player = CreateSoldierManager.instance.oneSword_N;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        swordController = player.GetComponent<SwordController>();

                        // Puts the spawned soldier under MySoldierManager's soldier parent.
                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        // MySoldierManager gets the clone and its controller, and the respawn
                        // position is stored on that controller.
                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();
                        mySoldierManager.swordController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;

                        // UpgradeSystem takes its job name and ratings from the spawned soldier's
                        // controller.
                        UpgradeSystem.instance.jobName = mySoldierManager.swordController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.swordController.ratings;

                        // The slot image comes from the controller on the prefab, not on the
                        // clone.
                        bottomSlot.image.sprite = swordController.jobImage;

                        ratings = mySoldierManager.swordController.ratings;
                    }
                    else if (data[i].player.name.Equals("OneSwordExpert"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.oneSword_E);                       

                        player = CreateSoldierManager.instance.oneSword_E;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        swordController = player.GetComponent<SwordController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();
                        mySoldierManager.swordController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;

                        UpgradeSystem.instance.jobName = mySoldierManager.swordController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.swordController.ratings;

                        bottomSlot.image.sprite = swordController.jobImage;

                        ratings = mySoldierManager.swordController.ratings;
                    }
                    else if (data[i].player.name.Equals("OneSwordMaster"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.oneSword_M);

                        player = CreateSoldierManager.instance.oneSword_M;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        swordController = player.GetComponent<SwordController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();
                        mySoldierManager.swordController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        

                        UpgradeSystem.instance.jobName = mySoldierManager.swordController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.swordController.ratings;

                        bottomSlot.image.sprite = swordController.jobImage;

                        ratings = mySoldierManager.swordController.ratings;
                    }
                    else if (data[i].player.name.Equals("LancerNormal"))
                    {
                        // The lancer branches fill lancerController on both this object and
                        // MySoldierManager.
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.lancer_N);

                        player = CreateSoldierManager.instance.lancer_N;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        lancerController = player.GetComponent<LancerController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();
                        mySoldierManager.lancerController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        

                        UpgradeSystem.instance.jobName = mySoldierManager.lancerController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.lancerController.ratings;

                        bottomSlot.image.sprite = lancerController.jobImage;

                        ratings = mySoldierManager.lancerController.ratings;
                    }
                    else if (data[i].player.name.Equals("LancerExpert"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.lancer_E);

                        player = CreateSoldierManager.instance.lancer_E;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        lancerController = player.GetComponent<LancerController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();
                        mySoldierManager.lancerController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        

                        UpgradeSystem.instance.jobName = mySoldierManager.lancerController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.lancerController.ratings;

                        bottomSlot.image.sprite = lancerController.jobImage;

                        ratings = mySoldierManager.lancerController.ratings;
                    }
                    else if (data[i].player.name.Equals("LancerMaster"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.lancer_M);

                        player = CreateSoldierManager.instance.lancer_M;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        lancerController = player.GetComponent<LancerController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();
                        mySoldierManager.lancerController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        

                        UpgradeSystem.instance.jobName = mySoldierManager.lancerController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.lancerController.ratings;

                        bottomSlot.image.sprite = lancerController.jobImage;

                        ratings = mySoldierManager.lancerController.ratings;
                    }
                    else if (data[i].player.name.Equals("LongBowNormal"))
                    {
                        // The long bow branches fill longBowController on both this object and
                        // MySoldierManager.
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.longBow_N);

                        player = CreateSoldierManager.instance.longBow_N;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        longBowController = player.GetComponent<LongBowController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();
                        mySoldierManager.longBowController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        
                        UpgradeSystem.instance.jobName = mySoldierManager.longBowController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.longBowController.ratings;

                        bottomSlot.image.sprite = longBowController.jobImage;

                        ratings = mySoldierManager.longBowController.ratings;
                    }
                    else if (data[i].player.name.Equals("LongBowExpert"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.longBow_E);

                        player = CreateSoldierManager.instance.longBow_E;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        longBowController = player.GetComponent<LongBowController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();
                        mySoldierManager.longBowController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        
                        UpgradeSystem.instance.jobName = mySoldierManager.longBowController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.longBowController.ratings;

                        bottomSlot.image.sprite = longBowController.jobImage;

                        ratings = mySoldierManager.longBowController.ratings;
                    }
                    else if (data[i].player.name.Equals("LongBowMaster"))
                    {
                        mySoldierManager.mySoldiersHierarchy = Instantiate(CreateSoldierManager.instance.longBow_M);

                        player = CreateSoldierManager.instance.longBow_M;

                        player.GetComponent<SpriteRenderer>().sortingOrder = -8;

                        player.transform.position = mySoldierManager.respawnPoint.transform.position;

                        longBowController = player.GetComponent<LongBowController>();

                        mySoldierManager.mySoldiersHierarchy.transform.parent = mySoldierManager.mySoldiersTr.transform;

                        mySoldierManager.mySoldier = mySoldierManager.mySoldiersHierarchy;
                        mySoldierManager.longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();
                        mySoldierManager.longBowController.startRespawnPoint = mySoldierManager.respawnPoint.transform.position;
                        
                        UpgradeSystem.instance.jobName = mySoldierManager.longBowController.jobName;
                        UpgradeSystem.instance.ratings = mySoldierManager.longBowController.ratings;

                        bottomSlot.image.sprite = longBowController.jobImage;

                        ratings = mySoldierManager.longBowController.ratings;
                    }

                    // Counted once for each saved entry, whichever branch ran.
                    mySoldierManager.currentSoldierNum++;

                    // Removes the placeholder GameObject that ReadPlayerData created for this
                    // entry.
                    Destroy(data[i].player);
                }
            }
        }
    }

    /// <summary>
    /// Player의 데미지 함수
    /// </summary>
    public virtual void TakeDamage(int amount)
    {
        // The damage number floats at this object's transform.
        FloatingTextController.CreatePlayerDamageFloatingText(amount.ToString(), transform);

        // HP can go below zero here; the Hp coroutine sets it back to 0.
        currentHp -= amount;

        // The trigger handlers skip TakeDamage once isDead is set, so through those paths WaveDown
        // runs once per death.
        if (currentHp <= 0)
        {
            isDead = true;

            GameSystem.instance.WaveDown();

            GameSystem.instance.isBoss = false;
        }
    }

    /// <summary>
    /// Player 자체 체력 회복 코루틴 함수
    /// </summary>
    private IEnumerator Hp()
    {
        while (true)
        {
            // Each frame, the slider moves 10*deltaTime of the way toward the current HP. At 60
            // fps that is about 0.167, so a drop from 100 to 50 shows 91.7 after one frame and
            // then eases the rest of the way.
            hpSlider.value = Mathf.Lerp(hpSlider.value, currentHp, Time.deltaTime * 10f);

            // Keeps HP at zero or above for the next frame and for DotRecovery's additions.
            if (currentHp < 0)
            {
                currentHp = 0;
            }

            yield return null;
        }
    }

    /// <summary>
    /// GoldText UI 값 불러오기
    /// </summary>
    public void GetGoldText()
    {
        // The "n0" format groups digits by the current culture and shows no decimals; for example,
        // 1234567 becomes "1,234,567" in an English locale.
        goldText.text = string.Empty + string.Format("{0:n0}", gold);
    }

    /// <summary>
    /// GoldText UI 값 설정
    /// </summary>
    public void SetGoldText(int amount)
    {
        // A negative amount spends; the label is rebuilt from the new total.
        gold += amount;

        goldText.text = string.Empty + string.Format("{0:n0}", gold);
    }

    public void GetDiamondText()
    {
        // Same formatting as the gold label.
        diamondText.text = string.Empty + string.Format("{0:n0}", diamond);
    }

    public void SetDiamondText(int amount)
    {
        // Adds the amount, which may be negative, then refreshes the label.
        diamond += amount;

        diamondText.text = string.Empty + string.Format("{0:n0}", diamond);
    }

    public void GetHonorText()
    {
        // Same formatting as the gold label.
        honorText.text = string.Empty + string.Format("{0:n0}", honor);
    }

    public void SetHonorText(int amount)
    {
        // Adds the amount, which may be negative, then refreshes the label.
        honor += amount;

        honorText.text = string.Empty + string.Format("{0:n0}", honor);
    }

    /// <summary>
    /// 체력 회복
    /// </summary>
    public void HpRecovery()
    {
        // Started by name; a second call while one run is going starts another run alongside it,
        // so the healing stacks.
        StartCoroutine("DotRecovery");
    }

    /// <summary>
    /// 1초마다 체력 회복 코루틴 함수
    /// </summary>
    public IEnumerator DotRecovery()
    {
        // Heals at once and then once per second. For example, recoveryAmount 20 and recoveryCount
        // 5 heal at 0, 1, 2, 3 and 4 seconds, up to 100 HP, and the achievement step follows one
        // second after the last tick.
        for (int i = 0; i < recoveryCount; i++)
        {
            // The player's own HP is raised only while alive, and capped at maxHp.
            if (isDead.Equals(false))
            {
                currentHp += recoveryAmount;

                if (currentHp > maxHp)
                {
                    currentHp = maxHp;
                }
            }

            // The prefab's layer chooses which of MySoldierManager's controllers is healed: 10 the
            // sword, 11 the lancer, 12 the long bow. Other layers heal no soldier. The floating
            // text appears only when a living soldier is healed.
            switch (player.layer)
            {
                case 10:
                    if (MySoldierManager.instance.swordController.isDead.Equals(false))
                    {
                        MySoldierManager.instance.swordController.currentHp += recoveryAmount;

                        FloatingTextController.CreatePlayerRecoveryFloatingText(recoveryAmount.ToString(), transform);

                        if (MySoldierManager.instance.swordController.currentHp > MySoldierManager.instance.swordController.maxHp)
                        {
                            MySoldierManager.instance.swordController.currentHp = MySoldierManager.instance.swordController.maxHp;
                        }
                    }
                    break;
                case 11:
                    if (MySoldierManager.instance.lancerController.isDead.Equals(false))
                    {
                        MySoldierManager.instance.lancerController.currentHp += recoveryAmount;

                        FloatingTextController.CreatePlayerRecoveryFloatingText(recoveryAmount.ToString(), transform);

                        if (MySoldierManager.instance.lancerController.currentHp > MySoldierManager.instance.lancerController.maxHp)
                        {
                            MySoldierManager.instance.lancerController.currentHp = MySoldierManager.instance.lancerController.maxHp;
                        }
                    }
                    break;
                case 12:
                    if (MySoldierManager.instance.longBowController.isDead.Equals(false))
                    {
                        MySoldierManager.instance.longBowController.currentHp += recoveryAmount;

                        FloatingTextController.CreatePlayerRecoveryFloatingText(recoveryAmount.ToString(), transform);

                        if (MySoldierManager.instance.longBowController.currentHp > MySoldierManager.instance.longBowController.maxHp)
                        {
                            MySoldierManager.instance.longBowController.currentHp = MySoldierManager.instance.longBowController.maxHp;
                        }
                    }
                    break;
            }

            yield return new WaitForSeconds(1f);
        }

        // Counted only after all ticks have run; the achievement check is called only while
        // Q_Clear11 is still false.
        AchievementsManager.instance.potionCount++;

        if (AchievementsManager.instance.Q_Clear11.Equals(false))
        {
            AchievementsManager.instance.Q8_Q9_Q10_Q11Clear();
        }
    }

    public void HealPosition()
    {
        // The heal effect appears only when the current soldier is active.
        if (MySoldierManager.instance.mySoldier.gameObject.activeSelf.Equals(true))
        {
            // Taken from BulletObjectPool by the "Heal" key and placed on the soldier.
            GameObject holyLightHeal = Singleton<BulletObjectPool>.Instance.PopFromPool("Heal");

            holyLightHeal.transform.rotation = MySoldierManager.instance.mySoldier.transform.rotation;

            holyLightHeal.transform.position = MySoldierManager.instance.mySoldier.transform.position;

            // Activated last, so the effect is already in place when its enabled behaviour starts.
            holyLightHeal.SetActive(true);
        }
    }    
}

/// <summary>
/// Player의 저장 데이터
/// </summary>
public class PlayerData : ScriptableObject
{
    /// <summary>
    /// These names match the attribute strings that PlayerDataIO writes and reads by hand with
    /// XmlDocument; PlayerDataIO does not use XmlSerializer.
    /// </summary>
    [XmlAttribute("ID")]
    public string id;

    [XmlAttribute("ReincarnationCount")]
    public int reincarnationCount;

    [XmlAttribute("Gold")]
    public int gold;

    [XmlAttribute("Diamond")]
    public int diamond;

    [XmlAttribute("Honor")]
    public int honor;

    [XmlAttribute("BugReward")]
    public int bugReward;

    /// <summary>
    /// Only the GameObject's name is saved; on read it comes back as a new, empty GameObject with
    /// that name.
    /// </summary>
    [XmlAttribute("Player")]
    public GameObject player;

    /// <summary>
    /// The shown code creates PlayerData with CreateInstance and sets the fields directly rather
    /// than calling this constructor.
    /// </summary>
    public PlayerData(int reincarnationCount, int gold, int diamond, int honor, GameObject player, string id, int bugReward)
    {
        this.id = id;
        this.reincarnationCount = reincarnationCount;
        this.gold = gold;
        this.diamond = diamond;
        this.honor = honor;
        this.player = player;
        this.bugReward = bugReward;
    }
}

/// <summary>
/// PlayerData를 처리하는 클래스
/// </summary>
public sealed class PlayerDataIO
{
    #region 변수 선언
    /// <summary>
    /// Static fields that receive the int.TryParse results in ReadPlayerData.
    /// </summary>
    static int reincarnationCount;

    static int recoveryAmount;

    static int gold;

    static int diamond;

    static int honor;

    static int bugReward;
    #endregion

    #region 데이터 저장 함수
    /// <summary>
    /// 데이터 저장 함수
    /// </summary>
    /// <param name="playerDatas">List<PlayerData></param>
    /// <param name="filePath">XML 파일 경로</param>
    public static void WritePlayerData(List<PlayerData> playerDatas, string filePath)
    {
        // Builds a root "currentPlayerData" element with one "PlayerData" child per entry. Each of
        // the seven values is turned into a string and passed through DataEncryptDecrypt.encryData
        // before it is stored as an attribute.
        XmlDocument xmlDoc = new XmlDocument();

        XmlElement xmlPlayerDataDB = xmlDoc.CreateElement("currentPlayerData");
        xmlDoc.AppendChild(xmlPlayerDataDB);

        foreach (PlayerData playerdata in playerDatas)
        {
            XmlElement xmlPlayerData = xmlDoc.CreateElement("PlayerData");

            xmlPlayerData.SetAttribute("ID", DataEncryptDecrypt.encryData(playerdata.id));
            xmlPlayerData.SetAttribute("ReincarnationCount", DataEncryptDecrypt.encryData(playerdata.reincarnationCount.ToString()));
            xmlPlayerData.SetAttribute("Gold", DataEncryptDecrypt.encryData(playerdata.gold.ToString()));
            xmlPlayerData.SetAttribute("Diamond", DataEncryptDecrypt.encryData(playerdata.diamond.ToString()));
            xmlPlayerData.SetAttribute("Honor", DataEncryptDecrypt.encryData(playerdata.honor.ToString()));
            // Needs a non-null player; Save checks this before calling.
            xmlPlayerData.SetAttribute("Player", DataEncryptDecrypt.encryData(playerdata.player.name));
            xmlPlayerData.SetAttribute("BugReward", DataEncryptDecrypt.encryData(playerdata.bugReward.ToString()));

            xmlPlayerDataDB.AppendChild(xmlPlayerData);
        }

        // Replaces any existing file at the path.
        xmlDoc.Save(filePath);
    }
    #endregion

    #region 데이터 불러오는 함수
    /// <summary>
    /// 데이터 불러오는 함수
    /// </summary>
    /// <param name="filePath">XML 파일 경로</param>
    /// <returns>List<PlayerData></returns>
    public static List<PlayerData> ReadPlayerData(string filePath)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the document does not fetch external DTDs or entities while loading.
        xmlDoc.XmlResolver = null;
        // Load throws on a missing or malformed file; GoldLoad and CharacterLoad call this only
        // after File.Exists.
        xmlDoc.Load(filePath);

        // Looks up the root element by name; if it is absent the result is null and the loop below
        // throws.
        XmlElement xmlPlayerDataDB = xmlDoc["currentPlayerData"];

        List<PlayerData> playerDatas = new List<PlayerData>();

        foreach (XmlElement currentPlayerData in xmlPlayerDataDB.ChildNodes)
        {
            PlayerData playerData = ScriptableObject.CreateInstance<PlayerData>();

            // A missing attribute, or a number that fails TryParse, leaves that field at its
            // default: null for the id, 0 for the numbers.
            if (currentPlayerData.Attributes["ID"] != null)
            {
                playerData.id = DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("ID"));
            }
            if (currentPlayerData.Attributes["ReincarnationCount"] != null)
                if (int.TryParse(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("ReincarnationCount")), out reincarnationCount))
                    playerData.reincarnationCount = reincarnationCount;
            if (currentPlayerData.Attributes["Gold"] != null)
                if (int.TryParse(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("Gold")), out gold))
                    playerData.gold = gold;
            if (currentPlayerData.Attributes["Diamond"] != null)
                if (int.TryParse(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("Diamond")), out diamond))
                    playerData.diamond = diamond;
            if (currentPlayerData.Attributes["Honor"] != null)
                if (int.TryParse(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("Honor")), out honor))
                    playerData.honor = honor;
            if (currentPlayerData.Attributes["BugReward"] != null)
                if (int.TryParse(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("BugReward")), out bugReward))
                    playerData.bugReward = bugReward;
            if (currentPlayerData.Attributes["Player"] != null)
            {
                // Creates a real GameObject in the open scene only to carry the saved name;
                // callers must destroy it, as GoldLoad and CharacterLoad do.
                playerData.player = new GameObject(DataEncryptDecrypt.Decrypt(currentPlayerData.GetAttribute("Player")));
            }

            playerDatas.Add(playerData);
        }

        // Returns one entry for each child element, in file order.
        return playerDatas;
    }
    #endregion
}
