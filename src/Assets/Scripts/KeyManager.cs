/*
 * Keeps six boss-key counts (lion and gorilla, three difficulties each), saves them to KeyData.xml
 * in Unity's persistent data folder through KeyDataIO, and spends a key to summon a boss. Start
 * loads the counts and then writes them into the UI texts. Each Create method checks its key
 * count, then GameSystem.instance.isBoss, and then calls ClearEnemy, which empties the field and
 * sets isBoss to true. It then spawns the boss prefab, updates the wave labels, closes the menus,
 * decrements the key, refreshes the text and saves. BossDie undoes the castle and boss flags that
 * ClearEnemy set, so another boss can be summoned.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other scripts reach this object through the static instance. The public counts start from their
/// Inspector values and keep them when no save file exists.
/// </summary>
public class KeyManager : MonoBehaviour
{
    /// <summary>
    /// Each boss prefab is instantiated as a child of this transform.
    /// </summary>
    public Transform bossPosition;

    /// <summary>
    /// While a boss is present, ClearEnemy hides this castle's collider and hp bar, and BossDie
    /// shows them again.
    /// </summary>
    public EnemyController enemyCastle;

    public GameObject Lion_Easy;
    public GameObject Lion_Normal;
    public GameObject Lion_Hard;

    public GameObject Gorilla_Easy;
    public GameObject Gorilla_Normal;
    public GameObject Gorilla_Hard;

    /// <summary>
    /// Every Create method checks for a count of 1 or more before decrementing, so those methods
    /// never push a count below zero.
    /// </summary>
    public int lionKey_Easy_Num;
    public int lionKey_Normal_Num;
    public int lionKey_Hard_Num;

    public int gorillaKey_Easy_Num;
    public int gorillaKey_Normal_Num;
    public int gorillaKey_Hard_Num;

    public Text lionKey_Easy_Num_Text;
    public Text lionKey_Normal_Num_Text;
    public Text lionKey_Hard_Num_Text;

    public Text gorillaKey_Easy_Num_Text;
    public Text gorillaKey_Normal_Num_Text;
    public Text gorillaKey_Hard_Num_Text;

    public Sprite lionKey_Easy_Image;
    public Sprite lionKey_Normal_Image;
    public Sprite lionKey_Hard_Image;

    public Sprite gorillaKey_Easy_Image;
    public Sprite gorillaKey_Normal_Image;
    public Sprite gorillaKey_Hard_Image;

    /// <summary>
    /// Stays null until Load finds the save file. Once set, later Load calls reuse it.
    /// </summary>
    string path;

    /// <summary>
    /// Assigned in Awake, which runs before any Start, so other scripts can use it from their own
    /// Start. If several KeyManagers exist, the last one to wake wins.
    /// </summary>
    public static KeyManager instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Load must run first, so the texts show the saved counts rather than the Inspector
        // defaults.
        Load();
        SetKeyText();
    }

    public void Save()
    {
        // The list Save builds holds exactly one entry with all six counts.
        var list = new List<KeyData>();

        // KeyData is a ScriptableObject, so it is created through CreateInstance rather than with
        // new.
        KeyData data = ScriptableObject.CreateInstance<KeyData>();
        data.lionKey_Easy_Num = lionKey_Easy_Num;
        data.lionKey_Normal_Num = lionKey_Normal_Num;
        data.lionKey_Hard_Num = lionKey_Hard_Num;

        data.gorillaKey_Easy_Num = gorillaKey_Easy_Num;
        data.gorillaKey_Normal_Num = gorillaKey_Normal_Num;
        data.gorillaKey_Hard_Num = gorillaKey_Hard_Num;

        list.Add(data);
        KeyDataIO.WriteKeyData(list, Application.persistentDataPath + "/KeyData.xml");
    }

    public void Load()
    {
        // If the file is missing, path keeps its previous value, which is null on the first run,
        // and the counts are left untouched.
        if (File.Exists(Application.persistentDataPath + "/KeyData.xml"))
        {
            path = Application.persistentDataPath + "/KeyData.xml";
        }

        if (path != null)
        {
            var list = KeyDataIO.ReadKeyData(path);
            // Each entry overwrites all six counts, so with several entries the last one decides.
            // Save writes only one.
            for(int i = 0; i < list.Count; i++)
            {
                lionKey_Easy_Num = list[i].lionKey_Easy_Num;
                lionKey_Normal_Num = list[i].lionKey_Normal_Num;
                lionKey_Hard_Num = list[i].lionKey_Hard_Num;

                gorillaKey_Easy_Num = list[i].gorillaKey_Easy_Num;
                gorillaKey_Normal_Num = list[i].gorillaKey_Normal_Num;
                gorillaKey_Hard_Num = list[i].gorillaKey_Hard_Num;
            }
        }
    }

    public void SetKeyText()
    {
        // Adding the int to an empty string converts it to text, so a count of 3 shows as "3".
        lionKey_Easy_Num_Text.text = string.Empty + lionKey_Easy_Num;
        lionKey_Normal_Num_Text.text = string.Empty + lionKey_Normal_Num;
        lionKey_Hard_Num_Text.text = string.Empty + lionKey_Hard_Num;

        gorillaKey_Easy_Num_Text.text = string.Empty + gorillaKey_Easy_Num;
        gorillaKey_Normal_Num_Text.text = string.Empty + gorillaKey_Normal_Num;
        gorillaKey_Hard_Num_Text.text = string.Empty + gorillaKey_Hard_Num;
    }

    /// <summary>
    /// The key check comes before the boss check. If either fails, only a notice is shown and no
    /// key is spent. The other five Create methods follow the same steps and differ only in prefab,
    /// counter, wave image index and labels.
    /// </summary>
    public void CreateEasyLion()
    {
        if(lionKey_Easy_Num >= 1)
        {
            if(GameSystem.instance.isBoss.Equals(false))
            {
                // The sweep runs before Instantiate, so the newly spawned boss cannot be disabled
                // by it. The sweep also sets isBoss to true, which blocks a second summon.
                ClearEnemy();
                Instantiate(Lion_Easy, bossPosition);
                GameSystem.instance.SetWaveImage(20);
                GameSystem.instance.waveText.text = "Easy";
                GameSystem.instance.stageText.text = "Lion";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();
                // The key is spent only after the boss exists. SetKeyText runs before Save, so the
                // display and the file both hold the new count, for example 2 becomes 1 in both.
                lionKey_Easy_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
       
    }

    public void CreateNormalLion()
    {
        if (lionKey_Normal_Num >= 1)
        {
            if (GameSystem.instance.isBoss.Equals(false))
            {
                ClearEnemy();
                Instantiate(Lion_Normal, bossPosition);
                GameSystem.instance.SetWaveImage(21);
                GameSystem.instance.waveText.text = "Normal";
                GameSystem.instance.stageText.text = "BlackLion";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();
                lionKey_Normal_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
    }

    public void CreateHardLion()
    {
        if (lionKey_Hard_Num >= 1)
        {
            if (GameSystem.instance.isBoss.Equals(false))
            {
                ClearEnemy();
                Instantiate(Lion_Hard, bossPosition);
                GameSystem.instance.SetWaveImage(22);
                GameSystem.instance.waveText.text = "Hard";
                GameSystem.instance.stageText.text = "WhiteLion";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();
                lionKey_Hard_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
    }

    public void CreateEasyGorilla()
    {
        if (gorillaKey_Easy_Num >= 1)
        {
            if (GameSystem.instance.isBoss.Equals(false))
            {
                ClearEnemy();
                Instantiate(Gorilla_Easy, bossPosition);
                GameSystem.instance.SetWaveImage(23);
                GameSystem.instance.waveText.text = "Easy";
                GameSystem.instance.stageText.text = "Gorilla";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();

                gorillaKey_Easy_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
    }

    /// <summary>
    /// Same flow as CreateEasyLion for the normal gorilla prefab, using wave image 24.
    /// </summary>
    public void CraeteNormalGorilla()
    {
        if (gorillaKey_Normal_Num >= 1)
        {
            if (GameSystem.instance.isBoss.Equals(false))
            {
                ClearEnemy();
                Instantiate(Gorilla_Normal, bossPosition);
                GameSystem.instance.SetWaveImage(24);
                GameSystem.instance.waveText.text = "Normal";
                GameSystem.instance.stageText.text = "Gorilla";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();

                gorillaKey_Normal_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
    }

    public void CreateHardGorilla()
    {
        if (gorillaKey_Hard_Num >= 1)
        {
            if (GameSystem.instance.isBoss.Equals(false))
            {
                ClearEnemy();
                Instantiate(Gorilla_Hard, bossPosition);
                GameSystem.instance.SetWaveImage(25);
                GameSystem.instance.waveText.text = "Hard";
                GameSystem.instance.stageText.text = "Gorilla";

                MenuController.instance.Menu_K_Close();
                MenuController.instance.Menu_Window_Close();

                gorillaKey_Hard_Num--;
                SetKeyText();
                Save();
            }
            else
            {
                InfoTextController.instance.Text("현재 보스가 소환된 상태입니다.");
            }
        }
        else
        {
            InfoTextController.instance.Text("열쇠가 없습니다.");
        }
    }

    /// <summary>
    /// Reverses the last four steps of ClearEnemy. The castle becomes hittable again, its hp bar
    /// returns, the monster count reappears, and isBoss is cleared so the Create methods accept
    /// another summon.
    /// </summary>
    public void BossDie()
    {
        enemyCastle.boxCollider2D.enabled = true;
        enemyCastle.hpSlider.gameObject.SetActive(true);

        GameSystem.instance.isBoss = false;
        GameSystem.instance.monsterCountText.gameObject.SetActive(true);
    }

    public void ClearEnemy()
    {
        // Called before the sweep, so whatever it stops is halted before the existing enemies are
        // disabled.
        MonsterRespawn.instance.AllMonsterCRStop();

        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemys.Length; i++)
        {
            // Only live, active enemies that are not on layer 30 are affected. Dead, inactive or
            // layer 30 enemies are left as they are.
            if(!enemys[i].GetComponent<EnemyController>().isDead)
            {
                if (enemys[i].activeSelf.Equals(true))
                {
                    if (!enemys[i].layer.Equals(30))
                    {
                        // The PushObjectPool coroutine is stopped before deactivation, and the
                        // enemy is only deactivated, not destroyed.
                        enemys[i].GetComponent<EnemyController>().StopCoroutine("PushObjectPool");
                        enemys[i].SetActive(false);
                    }
                }
            }      
        }

        // Archers drop their target and attack state, so they do not keep aiming at enemies that
        // were just disabled.
        GameObject[] castlesBow = GameObject.FindGameObjectsWithTag("CastleBow");
        for (int i = 0; i < castlesBow.Length; i++)
        {
            if(castlesBow[i] != null)
            {
                castlesBow[i].GetComponent<CastleBowController>().enemyTarget = null;
                castlesBow[i].GetComponent<CastleBowController>().attackState = false;
            }
        }

        // FindGameObjectWithTag returns one object or null, so each single-tower lookup is
        // null-checked before its target is cleared.
        GameObject castleWizardF = GameObject.FindGameObjectWithTag("CastleWizardF");

        if (castleWizardF != null)
        {
            castleWizardF.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardF.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleWizardT = GameObject.FindGameObjectWithTag("CastleWizardT");

        if (castleWizardT != null)
        {
            castleWizardT.GetComponent<CastleWizardController>().enemyTarget = null;
            castleWizardT.GetComponent<CastleWizardController>().attackState = false;
        }

        GameObject castleMusket = GameObject.FindGameObjectWithTag("CastleMusket");

        if (castleMusket != null)
        {
            castleMusket.GetComponent<CastleMusketController>().enemyTarget = null;
            castleMusket.GetComponent<CastleMusketController>().attackState = false;
        }

        // The soldier is moved to the respawn point before the switch, so this happens whatever
        // layer the player is on.
        MySoldierManager.instance.mySoldier.transform.position = MySoldierManager.instance.respawnPoint.transform.position;
        // 소환된 병사 같을 시 그 병사만 초기화되고 나머지는 비활성화 시켜 놨기에 다 초기화되도록 해줌..
        switch (PlayerController.instance.player.layer)
        {
            // The player's layer selects which controller to reset: 10 uses SwordController, 11
            // LancerController and 12 LongBowController. Any other layer skips the reset.
            case 10:
                // The soldier is set moving and not attacking, and its hp is refilled to maxHp. If
                // it was dead, Resurrection_Btn is called to bring it back.
                MySoldierManager.instance.mySoldier.GetComponent<SwordController>().moveState = true;
                MySoldierManager.instance.mySoldier.GetComponent<SwordController>().attackState = false;
                MySoldierManager.instance.mySoldier.GetComponent<SwordController>().currentHp = MySoldierManager.instance.mySoldier.GetComponent<SwordController>().maxHp;
                if (MySoldierManager.instance.mySoldier.GetComponent<SwordController>().isDead.Equals(true))
                {
                    CreateSoldierManager.instance.Resurrection_Btn();
                }
                break;
            case 11:
                MySoldierManager.instance.mySoldier.GetComponent<LancerController>().moveState = true;
                MySoldierManager.instance.mySoldier.GetComponent<LancerController>().attackState = false;
                MySoldierManager.instance.mySoldier.GetComponent<LancerController>().currentHp = MySoldierManager.instance.mySoldier.GetComponent<LancerController>().maxHp;
                if (MySoldierManager.instance.mySoldier.GetComponent<LancerController>().isDead.Equals(true))
                {
                    CreateSoldierManager.instance.Resurrection_Btn();
                }
                break;
            case 12:
                MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().moveState = true;
                MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().attackState = false;
                MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().currentHp = MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().maxHp;
                if (MySoldierManager.instance.mySoldier.GetComponent<LongBowController>().isDead.Equals(true))
                {
                    CreateSoldierManager.instance.Resurrection_Btn();
                }
                break;
        }

        // Disabling the collider and hiding the hp bar keep the castle out of play during the boss
        // fight, until BossDie restores them.
        enemyCastle.boxCollider2D.enabled = false;
        enemyCastle.hpSlider.gameObject.SetActive(false);

        GameSystem.instance.isBoss = true;
        GameSystem.instance.monsterCountText.gameObject.SetActive(false);
    }
}
