/*
 * Runs the soldier recruitment and castle-defender shop. It rolls a random hero for the player,
 * sells castle bowmen, thunder and fire wizards and a musketeer for gold, and revives the player's
 * fallen soldier. Start sets default counts and caps, finds UI and manager objects by tag, writes
 * the first count and price labels, pushes ownership flags onto the hero templates, and then calls
 * Load, which reads saved counts from CastleBow.xml and re-spawns that many defenders. Each of the
 * four defender purchase methods ends with Save, so the XML file is rewritten after every click.
 * Gold and diamonds live on PlayerController.instance, and are deducted and saved there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CreateSoldierManager : MonoBehaviour
{
    /// <summary>
    /// Set by Load to the defender save-file path only once that file exists; until then it stays
    /// null.
    /// </summary>
    string path;
    /// <summary>
    /// Set by CharacterListLoad to the ownership-flag file path only once that file exists.
    /// </summary>
    private string listPath;

    /// <summary>
    /// CreateSoldier copies this object's position into soldierRespawn on every roll, so each
    /// preview hero appears here.
    /// </summary>
    public GameObject soldierRespawnPoint;

    /// <summary>
    /// Hero templates per tier. CreateSoldier picks the _M object in its masterPer branch, _E in
    /// the expert branch and _N in the normal branch. Each carries a Sword, Lancer or LongBow
    /// controller whose hasCheck flag decides whether it may be rolled.
    /// </summary>
    [Header("OneSword")]
    public GameObject oneSword_N;
    public GameObject oneSword_E;
    public GameObject oneSword_M;
    [Header("Lancer")]
    public GameObject lancer_N;
    public GameObject lancer_E;
    public GameObject lancer_M;
    [Header("LongBow")]
    public GameObject longBow_N;
    public GameObject longBow_E;
    public GameObject longBow_M;


    [Header("CastleBow")]
    public GameObject castleBow;
    public int castleBowCount;
    public int castleBowMaxNum;
    public Text bowNum_Text;
    public Text bowGold_Text;
    /// <summary>
    /// num1Gold to num6Gold are the prices of the first to sixth bowman. A purchase made while k
    /// bowmen are owned charges num(k+1)Gold, and the label then shows the price of the next one.
    /// </summary>
    public int num1Gold;
    public int num2Gold;
    public int num3Gold;
    public int num4Gold;
    public int num5Gold;
    public int num6Gold;

    [Header("Wizard_Thunder")]
    public GameObject castleWizard_T;
    public int castleWizard_T_Count;
    public int castleWizard_T_maxNum;
    public Text castleWizard_T_Num_Text;
    public Text castleWizard_T_GoldText;
    public int wizard_T_Buy_Gold;


    [Header("Wizard_Fire")]
    public GameObject castleWizard_F;
    public int castleWizard_F_Count;
    public int castleWizard_F_maxNum;
    public Text castleWizard_F_Num_Text;
    public Text castleWizard_F_GoldText;
    public int wizard_F_Buy_Gold;

    [Header("Musket")]
    public GameObject castleMusket;
    public int castleMusket_Count;
    public int castleMusket_maxNum;
    public Text castleMusket_Num_Text;
    public Text castleMusket_GoldText;
    public int musket_Buy_Gold;

    [Header("CharacterHasCheck")]
    public bool oneSword_N_hasCheck;
    public bool oneSword_E_hasCheck;
    public bool oneSword_M_hasCheck;
    public bool lancer_N_hasCheck;
    public bool lancer_E_hasCheck;
    public bool lancer_M_hasCheck;
    public bool longBow_N_hasCheck;
    public bool longBow_E_hasCheck;
    public bool longBow_M_hasCheck;

    /// <summary>
    /// Remaining random-hero rolls. CreateSoldierBtn spends one per click and refuses at zero.
    /// Start sets it to 3, and Load can then overwrite it with the saved value.
    /// </summary>
    public int createCurrentCount;
    public int createMaxCount;
    public int idx;
    /// <summary>
    /// Relative tier weights. CreateSoldier draws an int from 0 up to the sum of all three and maps
    /// it to master, expert or normal.
    /// </summary>
    public int normalPer;
    public int expertPer;
    public int masterPer;
    /// <summary>
    /// Copy of soldierRespawnPoint's position, taken on every CreateSoldier call.
    /// </summary>
    private Vector3 soldierRespawn;
    /// <summary>
    /// Clone made by the last successful roll. CreateSoldierBtn destroys it before rolling again,
    /// so only one preview clone exists at a time.
    /// </summary>
    public GameObject tempGameObject;
    /// <summary>
    /// Found by tag in Start. Load looks it up again if it is still null, because the SavedCreate
    /// methods read its respawn points.
    /// </summary>
    MySoldierManager mySoldierManager;
    MenuController menuController;
    public Text statInfoText;
    /// <summary>
    /// Only looked up by tag when the inspector left it empty.
    /// </summary>
    public Curtain curtain;
    /// <summary>
    /// Filled in Start with the first Slot under the SoldierSlots-tagged object. CreateSoldier and
    /// DeleteSoldier change its sprite, idx and scale.
    /// </summary>
    public Slot slot;
    public Slot bottomSlot;

    /// <summary>
    /// Static handle to this manager. Awake overwrites it, so if several copies exist, the one that
    /// woke last is the one reached.
    /// </summary>
    public static CreateSoldierManager instance;

    /// <summary>
    /// Set in Awake so that other scripts can use instance from their own Start, which Unity runs
    /// after the Awake calls of objects loaded with the scene.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Defaults for a fresh game. Load at the end of Start overwrites these counts and
        // castleBowMaxNum when CastleBow.xml exists. The wizard and musket caps are never read
        // from file, so they stay at 1.
        createCurrentCount = 3;
        createMaxCount = 3;
        castleBowCount = 0;
        castleBowMaxNum = 6;

        castleWizard_T_Count = 0;
        castleWizard_T_maxNum = 1;

        castleWizard_F_Count = 0;
        castleWizard_F_maxNum = 1;

        castleMusket_Count = 0;
        castleMusket_maxNum = 1;

        // FindGameObjectWithTag returns null when no object has the tag, so each of these lookups
        // throws if its tagged object is missing from the scene.
        slot = GameObject.FindGameObjectWithTag("SoldierSlots").GetComponentInChildren<Slot>();
        bottomSlot = GameObject.FindGameObjectWithTag("BottomSlots").GetComponentInChildren<Slot>();
        statInfoText = GameObject.FindGameObjectWithTag("StatInfo_Text").GetComponent<Text>();
        
        if(curtain == null)
        {
            curtain = GameObject.FindGameObjectWithTag("Curtain").GetComponent<Curtain>();
        }
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
        menuController = GameObject.FindGameObjectWithTag("Menu").GetComponent<MenuController>();

        
        // The counts were just set to zero, so all four blocks run here and show 0/max with the
        // first price. {0:n0} adds the culture's group separator, so 1500 prints as 1,500 under an
        // English culture.
        if(castleBowCount.Equals(0))
        {
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
            bowGold_Text.text = "" + string.Format("{0:n0}", num1Gold);
        }

        if (castleWizard_T_Count.Equals(0))
        {
            castleWizard_T_Num_Text.text = castleWizard_T_Count + "/" + castleWizard_T_maxNum;
            castleWizard_T_GoldText.text = "" + string.Format("{0:n0}", wizard_T_Buy_Gold);
        }

        if (castleWizard_F_Count.Equals(0))
        {
            castleWizard_F_Num_Text.text = castleWizard_F_Count + "/" + castleWizard_F_maxNum;
            castleWizard_F_GoldText.text = "" + string.Format("{0:n0}", wizard_F_Buy_Gold);
        }
        if (castleMusket_Count.Equals(0))
        {
            castleMusket_Num_Text.text = castleMusket_Count + "/" + castleMusket_maxNum;
            castleMusket_GoldText.text = "" + string.Format("{0:n0}", musket_Buy_Gold);
        }


        // The ownership flags are applied to the templates before Load. Load may then spawn saved
        // defenders, and its SavedCreate calls overwrite the labels written above.
        ApplyCharacterListHasCheck();
        Load();
    }


    /// <summary>
    /// Packs the nine ownership flags into one CharacterListData and hands it to
    /// CharacterListDataIO as a one-element list.
    /// </summary>
    public void CharacterListSave()
    {
        // 리스트화 해야 나중에 XML 안에서 여러개 데이터를 관리할 수 있음
        List<CharacterListData> list = new List<CharacterListData>();
        // CharacterListData is created through ScriptableObject.CreateInstance, which Unity
        // requires for ScriptableObject types in place of a constructor.
        CharacterListData data = ScriptableObject.CreateInstance<CharacterListData>();
        data.oneSword_N_hasCheck = oneSword_N_hasCheck;
        data.oneSword_E_hasCheck = oneSword_E_hasCheck;
        data.oneSword_M_hasCheck = oneSword_M_hasCheck;

        data.lancer_N_hasCheck = lancer_N_hasCheck;
        data.lancer_E_hasCheck = lancer_E_hasCheck;
        data.lancer_M_hasCheck = lancer_M_hasCheck;

        data.longBow_N_hasCheck = longBow_N_hasCheck;
        data.longBow_E_hasCheck = longBow_E_hasCheck;
        data.longBow_M_hasCheck = longBow_M_hasCheck;

        list.Add(data);

        // Same path that CharacterListLoad checks: persistentDataPath plus /CharacterList.xml.
        CharacterListDataIO.WriteCharacterData(list, Application.persistentDataPath + "/CharacterList.xml");
    }

    /// <summary>
    /// Reads the flags back only when the file exists; a missing file leaves the current flags as
    /// they are. This only updates the fields, so ApplyCharacterListHasCheck must run afterwards
    /// before the hero templates see the loaded values.
    /// </summary>
    public void CharacterListLoad()
    {
        if (File.Exists(Application.persistentDataPath + "/CharacterList.xml"))
        {
            listPath = Application.persistentDataPath + "/CharacterList.xml";

            if (listPath != null)
            {
                List<CharacterListData> dataList = CharacterListDataIO.ReadCharacterListData(listPath);

                // Every entry overwrites the same nine fields, so with several entries the last
                // one wins, and an empty list changes nothing.
                for (int i = 0; i < dataList.Count; i++)
                {

                    oneSword_N_hasCheck = dataList[i].oneSword_N_hasCheck;
                    oneSword_E_hasCheck = dataList[i].oneSword_E_hasCheck;
                    oneSword_M_hasCheck = dataList[i].oneSword_M_hasCheck;

                    lancer_N_hasCheck = dataList[i].lancer_N_hasCheck;
                    lancer_E_hasCheck = dataList[i].lancer_E_hasCheck;
                    lancer_M_hasCheck = dataList[i].lancer_M_hasCheck;

                    longBow_N_hasCheck = dataList[i].longBow_N_hasCheck;
                    longBow_E_hasCheck = dataList[i].longBow_E_hasCheck;
                    longBow_M_hasCheck = dataList[i].longBow_M_hasCheck;
                }
            }
        }
    }

    /// <summary>
    /// Copies the nine flags onto the controllers of the hero templates. Each template must carry
    /// its matching controller; otherwise GetComponent returns null and the assignment throws.
    /// </summary>
    public void ApplyCharacterListHasCheck()
    {
        oneSword_N.GetComponent<SwordController>().hasCheck = oneSword_N_hasCheck;
        oneSword_E.GetComponent<SwordController>().hasCheck = oneSword_E_hasCheck;
        oneSword_M.GetComponent<SwordController>().hasCheck = oneSword_M_hasCheck;

        lancer_N.GetComponent<LancerController>().hasCheck = lancer_N_hasCheck;
        lancer_E.GetComponent<LancerController>().hasCheck = lancer_E_hasCheck;
        lancer_M.GetComponent<LancerController>().hasCheck = lancer_M_hasCheck;

        longBow_N.GetComponent<LongBowController>().hasCheck = longBow_N_hasCheck;
        longBow_E.GetComponent<LongBowController>().hasCheck = longBow_E_hasCheck;
        longBow_M.GetComponent<LongBowController>().hasCheck = longBow_M_hasCheck;
    }

    /// <summary>
    /// Writes one SoldierData to CastleBow.xml. It holds the bow count and cap, the remaining hero
    /// rolls, and the three single-defender counts. Prices and the wizard and musket caps are not
    /// stored; they come from the inspector and Start.
    /// </summary>
    public void Save()
    {
        // 리스트화 해야 나중에 XML 안에서 여러개 데이터를 관리할 수 있음
        List<SoldierData> list = new List<SoldierData>();
        SoldierData soldierData = ScriptableObject.CreateInstance<SoldierData>();
        soldierData.castleBowCount = castleBowCount;
        soldierData.castleBowMaxNum = castleBowMaxNum;

        soldierData.createCurrentCount = createCurrentCount;

        soldierData.castleWizard_T_Count = castleWizard_T_Count;

        soldierData.castleWizard_F_Count = castleWizard_F_Count;

        soldierData.castleMusket_Count = castleMusket_Count;

        list.Add(soldierData);

        // Despite the file name, CastleBow.xml carries every counter listed above, not only the
        // bow count.
        SoldierDataIO.WriteSoldierData(list, Application.persistentDataPath + "/CastleBow.xml");
    }

    /// <summary>
    /// Restores the counters from CastleBow.xml when the file is present, then re-spawns each
    /// defender kind whose count is above zero. With no file, nothing changes and nothing spawns.
    /// </summary>
    public void Load()
    {
        if(File.Exists(Application.persistentDataPath + "/CastleBow.xml"))
        {
            path = Application.persistentDataPath + "/CastleBow.xml";
            
            if (path != null)
            {
                List<SoldierData> dataList = SoldierDataIO.ReadSoldierData(path);

                // As with the ownership list, the last entry's values win, and an empty list keeps
                // the Start defaults.
                for (int i = 0; i < dataList.Count; i++)
                {
                    castleBowCount = dataList[i].castleBowCount;
                    castleBowMaxNum = dataList[i].castleBowMaxNum;

                    createCurrentCount = dataList[i].createCurrentCount;

                    castleWizard_T_Count = dataList[i].castleWizard_T_Count;

                    castleWizard_F_Count = dataList[i].castleWizard_F_Count;

                    castleMusket_Count = dataList[i].castleMusket_Count;
                }

                // Each spawn block first makes sure mySoldierManager is set, because the
                // SavedCreate methods read its respawn points. When Load runs from Start, the
                // reference was already found a few lines earlier.
                if (castleBowCount > 0)
                {
                    if (mySoldierManager == null)
                    {
                        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
                    }

                    SavedCreateNormalBow();
                }

                if (castleWizard_T_Count > 0)
                {
                    if (mySoldierManager == null)
                    {
                        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
                    }

                    SavedCreateWizardT();
                }

                if (castleWizard_F_Count > 0)
                {
                    if (mySoldierManager == null)
                    {
                        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
                    }

                    SavedCreateWizardF();
                }

                if(castleMusket_Count > 0)
                {
                    if (mySoldierManager == null)
                    {
                        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
                    }

                    SavedCreateMusket();
                }
            }
        }
        


    }

    /// <summary>
    /// Calls ResetData on the four defender-upgrade singletons. It changes none of this class's
    /// counts, labels or spawned objects.
    /// </summary>
    public void ResetCreateSoldier()
    {
        CastleBowUpgrade.instance.ResetData();
        CastleWizardTUpgrade.instance.ResetData();
        CastleWizardFUpgrade.instance.ResetData();
        CastleMusketUpgrade.instance.ResetData();
    }

    /// <summary>
    /// Re-spawns castleMusket_Count musketeers without charging gold. When the count is exactly 1,
    /// the cap set in Start, it marks the shop entry as sold out with "-" and "1/1".
    /// </summary>
    public void SavedCreateMusket()
    {
        for (int i = 0; i < castleMusket_Count; i++)
        {
            // Instantiate called with only the original copies that object's position, so moving
            // the template first places the clone at the respawn point. The template itself stays
            // at that position afterwards.
            castleMusket.transform.position = mySoldierManager.musket_RespawnPoint.transform.position;
            Instantiate(castleMusket);
        }

        if (castleMusket_Count.Equals(1))
        {
            castleMusket_GoldText.text = "-";
            castleMusket_Num_Text.text = "1/1";
        }
    }

    /// <summary>
    /// Same steps as SavedCreateMusket, for the fire wizard at wizard_F_RespawnPoint.
    /// </summary>
    public void SavedCreateWizardF()
    {
        for (int i = 0; i < castleWizard_F_Count; i++)
        {
            castleWizard_F.transform.position = mySoldierManager.wizard_F_RespawnPoint.transform.position;
            Instantiate(castleWizard_F);
        }

        if (castleWizard_F_Count.Equals(1))
        {
            castleWizard_F_GoldText.text = "-";
            castleWizard_F_Num_Text.text = "1/1";
        }
    }


    /// <summary>
    /// Same steps as SavedCreateMusket, for the thunder wizard at wizard_T_RespawnPoint.
    /// </summary>
    public void SavedCreateWizardT()
    {
        for(int i = 0; i < castleWizard_T_Count; i++)
        {
            castleWizard_T.transform.position = mySoldierManager.wizard_T_RespawnPoint.transform.position;
            Instantiate(castleWizard_T);
        }

        if (castleWizard_T_Count.Equals(1))
        {
            castleWizard_T_GoldText.text = "-";
            castleWizard_T_Num_Text.text = "1/1";
        }
    }


    /// <summary>
    /// Re-spawns castleBowCount bowmen, the i-th at rangeRespawnPoint[i], and marks each of those
    /// points' RespawnCheck.check false so CreateNormalBow skips them. rangeRespawnPoint needs at
    /// least castleBowCount entries, or the index throws.
    /// </summary>
    public void SavedCreateNormalBow()
    {
        for(int i = 0; i < castleBowCount; i++)
        {
            // Saved bowmen always refill points 0 to count-1 in order, whichever points were used
            // when they were bought.
            castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
            Instantiate(castleBow);
            mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
        }

        // The label shows the price of the next purchase. With 3 saved bowmen it reads num4Gold
        // and "3/6", and with 6 it reads "-". A count of 0 or above 6 leaves the Start labels
        // unchanged. Unlike Start, these prices print without group separators.
        if(castleBowCount.Equals(1))
        {
            bowGold_Text.text = "" + num2Gold;
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
        else if(castleBowCount.Equals(2))
        {
            bowGold_Text.text = "" + num3Gold;
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
        else if(castleBowCount.Equals(3))
        {
            bowGold_Text.text = "" + num4Gold;
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
        else if(castleBowCount.Equals(4))
        {
            bowGold_Text.text = "" + num5Gold;
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
        else if(castleBowCount.Equals(5))
        {
            bowGold_Text.text = "" + num6Gold;
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
        else if(castleBowCount.Equals(6))
        {
            bowGold_Text.text = "-";
            bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
        }
    }

    /// <summary>
    /// Buys the single musketeer. Over the cap, it shows the limit message. Under the cap without
    /// enough gold, nothing is bought and no message appears. Save runs in every case, so the file
    /// is rewritten even when nothing changed.
    /// </summary>
    public void CreateMusket() 
    {
        if (castleMusket_Count < castleMusket_maxNum)
        {
            // A balance equal to the price is enough. With 300 gold and a price of 300, the
            // purchase goes through and leaves 0.
            if (musket_Buy_Gold <= PlayerController.instance.gold)
            {
                castleMusket.transform.position = mySoldierManager.musket_RespawnPoint.transform.position;
                Instantiate(castleMusket);

                castleMusket_Count++;
                castleMusket_GoldText.text = "-";
                castleMusket_Num_Text.text = castleMusket_Count + "/" + castleMusket_maxNum;

                // Gold is taken only after the spawn and count update, then the gold label is
                // refreshed and PlayerController saves its own state.
                PlayerController.instance.gold -= musket_Buy_Gold;
                PlayerController.instance.GetGoldText();
                PlayerController.instance.Save();
            }
        }
        else
        {
            InfoTextController.instance.Text("더 이상 생성할 수 없습니다.");
        }
        Save();
    }

    /// <summary>
    /// Same flow as CreateMusket, for the fire wizard: cap check, gold check, spawn at
    /// wizard_F_RespawnPoint, mark "-", charge wizard_F_Buy_Gold, and Save.
    /// </summary>
    public void CreateWizardF()
    {
        if (castleWizard_F_Count < castleWizard_F_maxNum)
        {
            if (wizard_F_Buy_Gold <= PlayerController.instance.gold)
            {
                castleWizard_F.transform.position = mySoldierManager.wizard_F_RespawnPoint.transform.position;
                Instantiate(castleWizard_F);

                castleWizard_F_Count++;
                castleWizard_F_GoldText.text = "-";
                castleWizard_F_Num_Text.text = castleWizard_F_Count + "/" + castleWizard_F_maxNum;

                PlayerController.instance.gold -= wizard_F_Buy_Gold;
                PlayerController.instance.GetGoldText();
                PlayerController.instance.Save();
            }
        }
        else
        {
            InfoTextController.instance.Text("더 이상 생성할 수 없습니다.");
        }
        Save();
    }

    /// <summary>
    /// Same flow as CreateMusket, for the thunder wizard, charging wizard_T_Buy_Gold.
    /// </summary>
    public void CreateWizardT()
    {
        if (castleWizard_T_Count < castleWizard_T_maxNum)
        {
            if (wizard_T_Buy_Gold <= PlayerController.instance.gold)
            {
                castleWizard_T.transform.position = mySoldierManager.wizard_T_RespawnPoint.transform.position;
                Instantiate(castleWizard_T);

                castleWizard_T_Count++;
                castleWizard_T_GoldText.text = "-";
                castleWizard_T_Num_Text.text = castleWizard_T_Count + "/" + castleWizard_T_maxNum;

                PlayerController.instance.gold -= wizard_T_Buy_Gold;
                PlayerController.instance.GetGoldText();
                PlayerController.instance.Save();
            }
        }
        else
        {
            InfoTextController.instance.Text("더 이상 생성할 수 없습니다.");
        }
        Save();

    }

    /// <summary>
    /// Buys the next bowman at the first respawn point whose RespawnCheck.check is true. The price
    /// depends on how many are already owned: count 0 pays num1Gold, count 1 pays num2Gold, and so
    /// on up to count 5, which pays num6Gold.
    /// </summary>
    public void CreateNormalBow()
    {
        // The cap check runs first. Below it, purchases are defined only for counts 0 to 5; no
        // branch exists for a count of 6 or more.
        if(castleBowCount < castleBowMaxNum)
        {
            // Every branch tests the same free-point flag plus one count value, so at most one
            // branch can match a given point, and break ends the loop after a single purchase. If
            // no point is free, or gold is short, the loop finishes without buying or showing any
            // message.
            for (int i = 0; i < mySoldierManager.rangeRespawnPoint.Length; i++)
            {
                // Example: with castleBowCount 2, num3Gold 300 and 500 gold, the third branch
                // fires at the first free point. The count becomes 3, the label shows num4Gold and
                // "3/6", that point's check turns false, and gold drops to 200.
                if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(0) && num1Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    bowGold_Text.text = "" + num2Gold;
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num1Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
                else if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(1) && num2Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    bowGold_Text.text = "" + num3Gold;
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num2Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
                else if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(2) && num3Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    bowGold_Text.text = "" + num4Gold;
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num3Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
                else if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(3) && num4Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    bowGold_Text.text = "" + num5Gold;
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num4Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
                else if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(4) && num5Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    bowGold_Text.text = "" + num6Gold;
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num5Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
                else if (mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check.Equals(true) && castleBowCount.Equals(5) && num6Gold <= PlayerController.instance.gold)
                {
                    castleBow.transform.position = mySoldierManager.rangeRespawnPoint[i].transform.position;
                    Instantiate(castleBow);

                    castleBowCount++;
                    mySoldierManager.rangeRespawnPoint[i].GetComponent<RespawnCheck>().check = false;
                    // After the sixth purchase there is no further price, so the label shows "-".
                    bowGold_Text.text = "-";
                    bowNum_Text.text = castleBowCount + "/" + castleBowMaxNum;
                    PlayerController.instance.gold -= num6Gold;
                    PlayerController.instance.GetGoldText();
                    PlayerController.instance.Save();
                    break;
                }
            }

        }
        else
        {
            InfoTextController.instance.Text("더 이상 생성할 수 없습니다.");
        }
        // Saved whether or not a bowman was bought.
        Save();
    }

    // 소드맨, 랜서 생성
    public void CreateSoldierBtn()
    {
        // The click does anything only while currentSoldierNum is at most maxSoldierNum. The
        // previous preview clone is destroyed before a new roll, so clones never pile up.
        if (mySoldierManager.currentSoldierNum <= mySoldierManager.maxSoldierNum)
        {
            if (tempGameObject != null)
            {
                Destroy(tempGameObject);
            }


            if (createCurrentCount > 0)
            {
                // The curtain is raised, then CreateSoldier runs, and one roll is spent only after
                // it returns. A click costs exactly one roll however many internal rerolls
                // CreateSoldier makes.
                curtain.CurtainUpBtn();
                CreateSoldier();
                createCurrentCount--;
            }
            else
            {
                InfoTextController.instance.Text("더 이상 생성할 수 없습니다.");
                return;
            }
        }

    }

    /// <summary>
    /// Rolls a tier and class, clears the current hero through DeleteSoldier, then spawns a
    /// kinematic clone of the chosen template at soldierRespawn and makes that template the
    /// player's hero. Unowned or rejected picks make it call itself again with a fresh roll.
    /// </summary>
    public void CreateSoldier()
    {
        slot.image.color = new Color(255, 255, 255, 255);

        // Integer Random.Range excludes the upper bound, so per runs from 0 to
        // normalPer+expertPer+masterPer inclusive. rand is 0, 1 or 2, which selects sword, lancer
        // or longbow in each tier.
        int per = Random.Range(0, normalPer + expertPer + masterPer + 1);
        int rand = Random.Range(0, 3);


        soldierRespawn = new Vector3(soldierRespawnPoint.transform.position.x, soldierRespawnPoint.transform.position.y, soldierRespawnPoint.transform.position.z);


        // DeleteSoldier runs before any branch, so the previous hero's slot and player reference
        // are cleared and currentSoldierNum drops by one; a successful spawn below adds it back.
        // The slot is then shrunk to 0.8, a scale that DeleteSoldier restores to 1.
        DeleteSoldier();
        slot.image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // 마스터
        if (per < masterPer)
        {
            // Tier mapping, with weights normal 70, expert 25 and master 5: per runs from 0 to
            // 100. Values 0 to 4 are master (5 outcomes), 5 to 29 are expert (25), and 30 to 100
            // are normal (71).
            switch (rand)
            {
                case 0:
                    SwordController swordController_M = oneSword_M.GetComponent<SwordController>();
                    // 이전 유저와 비교해서 intantiate 하기 위함. 생성 클릭 시 전에 유저가 죽고 바로 랜덤 생성 클릭시 유저가 2명
                    if (SoldierCheck(swordController_M.gameObject))
                    {
                        // When the current player hero shares this template's layer, roll again
                        // from scratch and return, so this call does nothing more.
                        CreateSoldier();
                        return;
                    }
                        
                    // Only owned templates spawn. An unowned pick rerolls both tier and class, so
                    // at least one of the nine hasCheck flags must be true for the recursion to
                    // end.
                    if (swordController_M.hasCheck.Equals(true))
                    {
                        // The player reference points at the template object itself; the spawned
                        // copy is kept separately in tempGameObject.
                        PlayerController.instance.player = oneSword_M;
                        PlayerController.instance.swordController = PlayerController.instance.player.GetComponent<SwordController>();
                        slot.idx = 0;
                        slot.image.sprite = swordController_M.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = swordController_M.jobImage;
                        swordController_M.transform.position = soldierRespawn;
                        // sortingOrder and idx are set on the template before Instantiate, so the
                        // clone carries them.
                        swordController_M.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        swordController_M.idx = 0;
                        tempGameObject = Instantiate(swordController_M).gameObject;
                        // Made kinematic so physics does not move the preview. The template must
                        // have a Rigidbody2D, or this line throws.
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        // Balances the decrement that DeleteSoldier makes at the start of the next
                        // roll.
                        mySoldierManager.currentSoldierNum++;

                        // The label names the tier and class, and the menu stat text shows this
                        // template's bonuses.
                        statInfoText.text = "소드마스터";
                        SwordDefaultStat(swordController_M);
                    }
                    else
                    {
                        // Unowned template: reroll. The outer call then only reaches its break.
                        CreateSoldier();
                    }
                    break;
                case 1:
                    LancerController lancerController_M = lancer_M.GetComponent<LancerController>();
                    if (SoldierCheck(lancerController_M.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (lancerController_M.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = lancer_M;
                        PlayerController.instance.lancerController = PlayerController.instance.player.GetComponent<LancerController>();
                       
                        slot.idx = 0;
                        slot.image.sprite = lancerController_M.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = lancerController_M.jobImage;
                        lancerController_M.transform.position = soldierRespawn;
                        lancerController_M.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        lancerController_M.idx = 0;
                        tempGameObject = Instantiate(lancerController_M).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "랜스마스터";
                        LancerDefaultStat(lancerController_M);
                    }
                    else
                    {
                        CreateSoldier();
                    }
                    break;
                case 2:
                    LongBowController longBowController_M = longBow_M.GetComponent<LongBowController>();
                    if (SoldierCheck(longBowController_M.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if(longBowController_M.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = longBow_M;
                        PlayerController.instance.longBowController = PlayerController.instance.player.GetComponent<LongBowController>();
                        slot.idx = 0;
                        slot.image.sprite = longBowController_M.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = longBowController_M.jobImage;
                        longBowController_M.transform.position = soldierRespawn;
                        longBowController_M.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        longBowController_M.idx = 0;
                        tempGameObject = Instantiate(longBowController_M).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;
                        statInfoText.text = "롱보우마스터";
                        LongBowDefaultStat(longBowController_M);
                    }
                    else
                    {
                        CreateSoldier();
                    }
                    break;
            }
        }
        // 숙련
        else if (per < expertPer + masterPer)
        {
            // Same steps as the master branch, using the _E templates and the expert titles.
            switch (rand)
            {
                case 0:
                    SwordController swordController_E = oneSword_E.GetComponent<SwordController>();
                    if (SoldierCheck(swordController_E.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (swordController_E.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = oneSword_E;
                        PlayerController.instance.swordController = PlayerController.instance.player.GetComponent<SwordController>();
                        slot.idx = 0;
                        slot.image.sprite = swordController_E.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = swordController_E.jobImage;
                        swordController_E.transform.position = soldierRespawn;
                        swordController_E.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        swordController_E.idx = 0;
                        tempGameObject = Instantiate(swordController_E).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "숙련기사";
                        SwordDefaultStat(swordController_E);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
                case 1:
                    LancerController lancerController_E = lancer_E.GetComponent<LancerController>();
                    if (SoldierCheck(lancerController_E.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (lancerController_E.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = lancer_E;
                        PlayerController.instance.lancerController = PlayerController.instance.player.GetComponent<LancerController>();
                        slot.idx = 0;
                        slot.image.sprite = lancerController_E.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = lancerController_E.jobImage;
                        lancerController_E.transform.position = soldierRespawn;
                        lancerController_E.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        lancerController_E.idx = 0;
                        tempGameObject = Instantiate(lancerController_E).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "숙련랜서";
                        LancerDefaultStat(lancerController_E);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
                case 2:
                    LongBowController longBowController_E = longBow_E.GetComponent<LongBowController>();
                    if (SoldierCheck(longBowController_E.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (longBowController_E.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = longBow_E;
                        PlayerController.instance.longBowController = PlayerController.instance.player.GetComponent<LongBowController>();
                        slot.idx = 0;
                        slot.image.sprite = longBowController_E.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = longBowController_E.jobImage;
                        longBowController_E.transform.position = soldierRespawn;
                        longBowController_E.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        longBowController_E.idx = 0;
                        tempGameObject = Instantiate(longBowController_E).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "숙련롱보우";
                        LongBowDefaultStat(longBowController_E);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
            }
        }
        // 기본
        else if (per <= normalPer + masterPer + expertPer + 1)
        {
            // With non-negative weights, per never exceeds the weight sum, so this test always
            // holds and the normal tier takes every remaining roll.
            switch (rand)
            {
                case 0:
                    SwordController swordController_N = oneSword_N.GetComponent<SwordController>();
                    if (SoldierCheck(swordController_N.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (swordController_N.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = oneSword_N;
                        PlayerController.instance.swordController = PlayerController.instance.player.GetComponent<SwordController>();
                        slot.idx = 0;
                        slot.image.sprite = swordController_N.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = swordController_N.jobImage;
                        swordController_N.transform.position = soldierRespawn;
                        swordController_N.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        swordController_N.idx = 0;
                        tempGameObject = Instantiate(swordController_N).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "초급기사";
                        SwordDefaultStat(swordController_N);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
                case 1:
                    LancerController lancerController_N = lancer_N.GetComponent<LancerController>();
                    if (SoldierCheck(lancerController_N.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (lancerController_N.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = lancer_N;
                        PlayerController.instance.lancerController = PlayerController.instance.player.GetComponent<LancerController>();
                        slot.idx = 0;
                        slot.image.sprite = lancerController_N.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = lancerController_N.jobImage;
                        lancerController_N.transform.position = soldierRespawn;
                        lancerController_N.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        lancerController_N.idx = 0;
                        tempGameObject = Instantiate(lancerController_N).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "초급랜서";
                        LancerDefaultStat(lancerController_N);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
                case 2:
                    LongBowController longBowController_N = longBow_N.GetComponent<LongBowController>();
                    if (SoldierCheck(longBowController_N.gameObject))
                    {
                        CreateSoldier();
                        return;
                    }
                    if (longBowController_N.hasCheck.Equals(true))
                    {
                        PlayerController.instance.player = longBow_N;
                        PlayerController.instance.longBowController = PlayerController.instance.player.GetComponent<LongBowController>();
                        slot.idx = 0;
                        slot.image.sprite = longBowController_N.jobImage;
                        bottomSlot.idx = 0;
                        bottomSlot.image.sprite = longBowController_N.jobImage;
                        longBowController_N.transform.position = soldierRespawn;
                        longBowController_N.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        longBowController_N.idx = 0;
                        tempGameObject = Instantiate(longBowController_N).gameObject;
                        tempGameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                        mySoldierManager.currentSoldierNum++;

                        statInfoText.text = "초급롱보우";
                        LongBowDefaultStat(longBowController_N);
                    }
                    else
                    {
                        CreateSoldier();
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Writes the template's rating and its attack, attack-speed, HP and move-speed bonuses into
    /// the menu's stat text as five lines, each bonus prefixed with +.
    /// </summary>
    public void SwordDefaultStat(SwordController temp)
    {
        menuController.stat_Text.text = "등급 : " + temp.ratings + "\n" +
                                        "공격력 : +" + temp.atkInc + "\n" +
                                        "공격속도 : +" + temp.atkSpdInc + "\n" +
                                        "체력 : +" + temp.maxHpInc + "\n" +
                                        "이동속도 : +" + temp.moveInc;
    }

    /// <summary>
    /// Same five-line layout, read from a LancerController.
    /// </summary>
    public void LancerDefaultStat(LancerController temp)
    {
        menuController.stat_Text.text = "등급 : " + temp.ratings + "\n" +
                                        "공격력 : +" + temp.atkInc + "\n" +
                                        "공격속도 : +" + temp.atkSpdInc + "\n" +
                                        "체력 : +" + temp.maxHpInc + "\n" +
                                        "이동속도 : +" + temp.moveInc;
    }

    /// <summary>
    /// Same five-line layout, read from a LongBowController.
    /// </summary>
    public void LongBowDefaultStat(LongBowController temp)
    {
        menuController.stat_Text.text = "등급 : " + temp.ratings + "\n" +
                                        "공격력 : +" + temp.atkInc + "\n" +
                                        "공격속도 : +" + temp.atkSpdInc + "\n" +
                                        "체력 : +" + temp.maxHpInc + "\n" +
                                        "이동속도 : +" + temp.moveInc;
    }

    /// <summary>
    /// True only when a player hero is set and its layer equals obj's layer. The resurrection
    /// switch below maps layers 10, 11 and 12 to the three controller types.
    /// </summary>
    bool SoldierCheck(GameObject obj)
    {
        if (PlayerController.instance.player != null)
        {
            if(PlayerController.instance.player.layer.Equals(obj.layer))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Acts only when a player hero is set. It clears both slot sprites, drops the reference,
    /// decrements currentSoldierNum and resets the slot scale to 1. It destroys nothing; the
    /// preview clone is removed by CreateSoldierBtn.
    /// </summary>
    public void DeleteSoldier()
    {
        if (PlayerController.instance.player != null)
        {
            slot.image.sprite = null;
            bottomSlot.image.sprite = null;
            PlayerController.instance.player = null;
            mySoldierManager.currentSoldierNum--;
            slot.image.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Revives mySoldierManager.mySoldier for 5 diamonds. Without a soldier, nothing runs. With a
    /// soldier but too few diamonds, a message is shown, and PlayerController still saves.
    /// </summary>
    public void Resurrection_Btn()
    {
        if(mySoldierManager.mySoldier != null)
        {
            // Exactly 5 diamonds is enough, and it leaves 0.
            if(PlayerController.instance.diamond >= 5)
            {
                ResurrectionCoolTime.instance.Init();

                PlayerController.instance.diamond -= 5;
                PlayerController.instance.GetDiamondText();

                bottomSlot.image.color = Color.white;

                // The soldier is placed at the respawn point before SetActive(true), so it
                // reappears there rather than where it fell.
                mySoldierManager.mySoldier.transform.position = mySoldierManager.respawnPoint.transform.position;
                mySoldierManager.mySoldier.SetActive(true);

                GameObject[] gameObj;
                // Every Enemy-tagged object outside layer 30 that is not a boss takes 10000000
                // damage. Each such object must carry an EnemyController, or GetComponent returns
                // null and the call throws.
                gameObj = GameObject.FindGameObjectsWithTag("Enemy");
                for (int i = 0; i < gameObj.Length; i++)
                {
                    if (!gameObj[i].gameObject.layer.Equals(30))
                    {
                        if (gameObj[i].GetComponent<EnemyController>().bossType.Equals(false))
                        {
                            gameObj[i].GetComponent<EnemyController>().TakeDamage(10000000);
                        }
                    }
                }
                // The layer decides which controller's isDead flag is cleared: 10 is sword, 11 is
                // lancer and 12 is longbow. Any other layer clears nothing.
                switch (mySoldierManager.mySoldier.layer)
                {
                    case 10:
                        SwordController swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();
                        swordController.isDead = false;
                        break;
                    case 11:
                        LancerController lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();
                        lancerController.isDead = false;
                        break;
                    case 12:
                        LongBowController longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();
                        longBowController.isDead = false;
                        break;
                    default:
                        break;
                }

                // The remaining steps restore play: attack mode on, buttons repositioned, stats
                // shown for this layer, the resurrection window closed, and the automatic camera
                // turned back on.
                StateMode.instance.attackMode = true;
                StateMode.instance.NoDieBtnPosition();
                UpgradeSystem.instance.ShowStat(mySoldierManager.mySoldier.layer);
                menuController.ResurrectionWindowClose();
                CameraHandler.instance.CameraAutoTrue();
            }
            else 
            {
                InfoTextController.instance.Text("다이아몬드가 부족합니다.");
            }
            PlayerController.instance.Save();
        }

    }

    /// <summary>
    /// Same revival steps as Resurrection_Btn, but with no diamond check or charge, no message, and
    /// no final PlayerController.Save.
    /// </summary>
    public void AD_Resurrection_Btn()
    {
        if (mySoldierManager.mySoldier != null)
        {
            ResurrectionCoolTime.instance.Init();

            bottomSlot.image.color = Color.white;

            mySoldierManager.mySoldier.transform.position = mySoldierManager.respawnPoint.transform.position;
            mySoldierManager.mySoldier.SetActive(true);

            GameObject[] gameObj;
            gameObj = GameObject.FindGameObjectsWithTag("Enemy");
            for (int i = 0; i < gameObj.Length; i++)
            {
                if (!gameObj[i].gameObject.layer.Equals(30))
                {
                    if (gameObj[i].GetComponent<EnemyController>().bossType.Equals(false))
                    {
                        gameObj[i].GetComponent<EnemyController>().TakeDamage(10000000);
                    }
                }
            }
            switch (mySoldierManager.mySoldier.layer)
            {
                case 10:
                    SwordController swordController = mySoldierManager.mySoldier.GetComponent<SwordController>();
                    swordController.isDead = false;
                    break;
                case 11:
                    LancerController lancerController = mySoldierManager.mySoldier.GetComponent<LancerController>();
                    lancerController.isDead = false;
                    break;
                case 12:
                    LongBowController longBowController = mySoldierManager.mySoldier.GetComponent<LongBowController>();
                    longBowController.isDead = false;
                    break;
                default:
                    break;
            }

            StateMode.instance.attackMode = true;
            StateMode.instance.NoDieBtnPosition();
            UpgradeSystem.instance.ShowStat(mySoldierManager.mySoldier.layer);
            menuController.ResurrectionWindowClose();
            CameraHandler.instance.CameraAutoTrue();
            
        }

    }

    /// <summary>
    /// Tints the bottom hero slot black, and does nothing when no soldier exists. ChangeLiveIcon
    /// and both resurrection methods set it back to white.
    /// </summary>
    public void ChangeDieIcon()
    {
        if (mySoldierManager.mySoldier != null)
        {
            bottomSlot.image.color = Color.black;
        }
    }

    /// <summary>
    /// Restores the bottom hero slot to white, and only when a soldier exists.
    /// </summary>
    public void ChangeLiveIcon()
    {
        if (mySoldierManager.mySoldier != null)
        {
            bottomSlot.image.color = Color.white;
        }
    }
}
