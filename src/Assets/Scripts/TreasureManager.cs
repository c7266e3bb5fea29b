/*
 * Keeps 23 treasure slots, each made of an owned flag, a level, a Treasure component and a level
 * label. It saves and restores the flags and levels as one XML record under
 * Application.persistentDataPath through TreasureDataIO, and turns the levels into stat bonuses on
 * the active soldier. Start looks up the enemy castle and soldier manager, fills the labels,
 * builds treasureList and then calls Load. Load copies the saved values into the fields, refreshes
 * the labels, pushes each level into its Treasure and lights up owned icons. ApplyTreasure is
 * given a soldier layer and sums status times lv over treasureList by type to set damage, max HP,
 * damage reduction, absorption and knockback. It also sets key, gold and extra-gold rates from
 * single slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other scripts reach this component through the static instance, for example
/// UpgradeSystem.ShowStat calling ApplyTreasure.
/// </summary>
public class TreasureManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only inside Load, and only when the save file exists.
    /// </summary>
    string path;

    /// <summary>
    /// Every slot n uses the same four fields. t_hasCheck_n is the owned flag that is saved and
    /// restored and that ViewImage reads. t_n_LV is the level that Load copies into treasureN.lv.
    /// treasureN supplies image, lv, status and type. t_n_Text shows "LV." followed by the level.
    /// </summary>
    public bool t_hasCheck_1;
    /// <summary>
    /// Starts from the inspector value and is replaced by the saved value when Load finds a save
    /// file.
    /// </summary>
    public int t_1_LV;
    /// <summary>
    /// Also stored at index 0 of treasureList, which is the only place ApplyTreasure's typed loops
    /// see it.
    /// </summary>
    public Treasure treasure1;
    public Text t_1_Text;                        // 좌 20*20% 비공개 광산의 지도

    public bool t_hasCheck_2;
    public int t_2_LV;
    public Treasure treasure2;
    public Text t_2_Text;                        // 우 20*20% 신비한 상속의 열쇠

    public bool t_hasCheck_3;
    public int t_3_LV;
    /// <summary>
    /// Slots 3 to 23 follow the same four-field pattern as slot 1; ApplyTreasure reaches a few of
    /// them by name instead of by type.
    /// </summary>
    public Treasure treasure3;
    public Text t_3_Text;                        // 좌 40*20% 퍼플자이언트의 흑요석

    public bool t_hasCheck_4;
    public int t_4_LV;
    public Treasure treasure4;
    public Text t_4_Text;                        // 우 40*20% 고대문명의 비밀노트

    public bool t_hasCheck_5;
    public int t_5_LV;
    public Treasure treasure5;
    public Text t_5_Text;                        // 좌 60*20% 최신장치 디스트로이어

    public bool t_hasCheck_6;
    public int t_6_LV;
    public Treasure treasure6;
    public Text t_6_Text;                        // 우 문장인식 인크루딘 장치
                                         
    public bool t_hasCheck_7;                     
    public int t_7_LV;                           
    public Treasure treasure7;                    
    public Text t_7_Text;                        // 좌   80*20% 꼼수 기계인형 K-BOT

    public bool t_hasCheck_8;
    public int t_8_LV;
    public Treasure treasure8;
    public Text t_8_Text;                        // 우 80*10% 자기기만의 성물 쿤발트

    public bool t_hasCheck_9;
    public int t_9_LV;
    public Treasure treasure9;
    public Text t_9_Text;                        // 좌 100*20% 용사의 책

    public bool t_hasCheck_10;
    public int t_10_LV;
    public Treasure treasure10;
    public Text t_10_Text;                       // 우 100*20% 전설의 지도

    public bool t_hasCheck_11;
    public int t_11_LV;
    /// <summary>
    /// ApplyTreasure reads this slot directly and assigns lv times status to
    /// PlayerController.addGold on every call.
    /// </summary>
    public Treasure treasure11;
    public Text t_11_Text;                       // 좌 잔액100*10% 도굴꾼의 자루

    public bool t_hasCheck_12;
    public int t_12_LV;
    public Treasure treasure12;
    public Text t_12_Text;                       // 우 체력회복로직 변조 <아스클레피오스>

    public bool t_hasCheck_13;
    public int t_13_LV;
    public Treasure treasure13;
    public Text t_13_Text;                       // 좌 광질도25(+)*10% 레어 광석 콜렉터

    public bool t_hasCheck_14;
    public int t_14_LV;
    public Treasure treasure14;
    public Text t_14_Text;                       // 우 방어도증가로직 변조 <응급처치 키트> 

    public bool t_hasCheck_15;
    public int t_15_LV;
    /// <summary>
    /// Its lv times status is added to the fixed base knockback of 10 in ApplyTreasure.
    /// </summary>
    public Treasure treasure15;
    public Text t_15_Text;                       // 좌   반격(넉백)*1% 전기충격기 숄더 버터

    public bool t_hasCheck_16;
    public int t_16_LV;
    public Treasure treasure16;
    public Text t_16_Text;                       // 우 한파(이동속도감소)*2% N2 냉각건

    public bool t_hasCheck_17;
    public int t_17_LV;
    /// <summary>
    /// Its lv times status becomes the soldier's hpAbsorption in ApplyTreasure.
    /// </summary>
    public Treasure treasure17;
    public Text t_17_Text;                       // 좌 만물상 품절상품 체력흡수 카우벨

    public bool t_hasCheck_18;
    public int t_18_LV;
    public Treasure treasure18;
    public Text t_18_Text;                       // 우 대마법사 스피더의 마지막 원고 <우주이동케이블>

    public bool t_hasCheck_19;
    public int t_19_LV;
    public Treasure treasure19;
    public Text t_19_Text;                       // 좌 인류부활프로젝트 영양제 <낙하산>

    public bool t_hasCheck_20;
    public int t_20_LV;
    public Treasure treasure20;
    public Text t_20_Text;                       // 우 드래곤 진영계승 장식품 <진영 고위 돌파기>

    public bool t_hasCheck_21;
    public int t_21_LV;
    public Treasure treasure21;
    public Text t_21_Text;                       // 좌 광질도50(+)*10% 희귀광석 <카시미의돌>

    public bool t_hasCheck_22;
    public int t_22_LV;
    public Treasure treasure22;
    public Text t_22_Text;                       // 우 방어도증가로직 변조 <재생 약>
                                         
    public bool t_hasCheck_23;                    
    public int t_23_LV;                          
    /// <summary>
    /// ApplyTreasure adds lv times status to the castle's keyPer and subtracts the same amount from
    /// its goldPer.
    /// </summary>
    public Treasure treasure23;                   
    public Text t_23_Text;                       // 좌 시간에 비례하여 의뢰도(또는 키템의뢰도)증가 보상감소 <시간의 진주> 

    // 인게임
    int t_temp;
    /// <summary>
    /// Scratch accumulators used by ApplyTreasure together with t_temp. Each is reset to 0 right
    /// after use, so the next call starts its sums from zero.
    /// </summary>
    int damage_temp;
    public int health_temp;
    public int shootedDamage_temp;

    /// <summary>
    /// Stays null until CreateArrayTreasureList runs in Start, and ApplyTreasure loops over it, so
    /// Start must run first.
    /// </summary>
    public List<Treasure> treasureList;
    /// <summary>
    /// Filled lazily from mySoldierManager inside ApplyTreasure the first time the matching layer
    /// is applied.
    /// </summary>
    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;

    /// <summary>
    /// Found by tag in Start, and used only to fetch soldier controllers in ApplyTreasure.
    /// </summary>
    MySoldierManager mySoldierManager;
    /// <summary>
    /// Found by the exact object name in Start; ApplyTreasure overwrites its keyPer and goldPer.
    /// </summary>
    EnemyController enemyCastle;

    // Singleton
    public static TreasureManager instance;

    /// <summary>
    /// Setting instance here makes it available to the Start methods of objects already in the
    /// scene.
    /// </summary>
    void Awake()
    {
        instance = this; // Singleton
    }

    private void Start()
    {
        // Both lookups need the named object and the tagged object to exist in the scene when
        // Start runs.
        enemyCastle = GameObject.Find("EnemyCastle").GetComponent<EnemyController>();
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();

        // Shows the inspector levels first; Load rewrites these labels after restoring any saved
        // values.
        t_1_Text.text = "LV." + t_1_LV;
        t_2_Text.text = "LV." + t_2_LV;
        t_3_Text.text = "LV." + t_3_LV;
        t_4_Text.text = "LV." + t_4_LV;
        t_5_Text.text = "LV." + t_5_LV;
        t_6_Text.text = "LV." + t_6_LV;
        t_7_Text.text = "LV." + t_7_LV;
        t_8_Text.text = "LV." + t_8_LV;
        t_9_Text.text = "LV." + t_9_LV;
        t_10_Text.text = "LV." + t_10_LV;
        t_11_Text.text = "LV." + t_11_LV;
        t_12_Text.text = "LV." + t_12_LV;
        t_13_Text.text = "LV." + t_13_LV;
        t_14_Text.text = "LV." + t_14_LV;
        t_15_Text.text = "LV." + t_15_LV;
        t_16_Text.text = "LV." + t_16_LV;
        t_17_Text.text = "LV." + t_17_LV;
        t_18_Text.text = "LV." + t_18_LV;
        t_19_Text.text = "LV." + t_19_LV;
        t_20_Text.text = "LV." + t_20_LV;
        t_21_Text.text = "LV." + t_21_LV;
        t_22_Text.text = "LV." + t_22_LV;
        t_23_Text.text = "LV." + t_23_LV;

        // Builds the list ApplyTreasure depends on, then restores saved state and refreshes the
        // UI.
        CreateArrayTreasureList();
        Load();
    }

    // Save&Load
    public void Save()
    {
        // The data is always written as a list holding exactly one record, which is the shape Load
        // reads back.
        List<TreasureData> treasureDatas = new List<TreasureData>();
        // TreasureData is created with CreateInstance, the way ScriptableObject types are
        // instantiated.
        TreasureData treasureData = ScriptableObject.CreateInstance<TreasureData>();

        // 보유유무 저장
        treasureData.t_hasCheck_1 = t_hasCheck_1;
        treasureData.t_hasCheck_2 = t_hasCheck_2;
        treasureData.t_hasCheck_3 = t_hasCheck_3;
        treasureData.t_hasCheck_4 = t_hasCheck_4;
        treasureData.t_hasCheck_5 = t_hasCheck_5;
        treasureData.t_hasCheck_6 = t_hasCheck_6;
        treasureData.t_hasCheck_7 = t_hasCheck_7;
        treasureData.t_hasCheck_8 = t_hasCheck_8;
        treasureData.t_hasCheck_9 = t_hasCheck_9;
        treasureData.t_hasCheck_10 = t_hasCheck_10;
        treasureData.t_hasCheck_11 = t_hasCheck_11;
        treasureData.t_hasCheck_12 = t_hasCheck_12;
        treasureData.t_hasCheck_13 = t_hasCheck_13;
        treasureData.t_hasCheck_14 = t_hasCheck_14;
        treasureData.t_hasCheck_15 = t_hasCheck_15;
        treasureData.t_hasCheck_16 = t_hasCheck_16;
        treasureData.t_hasCheck_17 = t_hasCheck_17;
        treasureData.t_hasCheck_18 = t_hasCheck_18;
        treasureData.t_hasCheck_19 = t_hasCheck_19;
        treasureData.t_hasCheck_20 = t_hasCheck_20;
        treasureData.t_hasCheck_21 = t_hasCheck_21;
        treasureData.t_hasCheck_22 = t_hasCheck_22;
        treasureData.t_hasCheck_23 = t_hasCheck_23;

        // LV 저장
        treasureData.t_1_LV = t_1_LV;
        treasureData.t_2_LV = t_2_LV;
        treasureData.t_3_LV = t_3_LV;
        treasureData.t_4_LV = t_4_LV;
        treasureData.t_5_LV = t_5_LV;
        treasureData.t_6_LV = t_6_LV;
        treasureData.t_7_LV = t_7_LV;
        treasureData.t_8_LV = t_8_LV;
        treasureData.t_9_LV = t_9_LV;
        treasureData.t_10_LV = t_10_LV;
        treasureData.t_11_LV = t_11_LV;
        treasureData.t_12_LV = t_12_LV;
        treasureData.t_13_LV = t_13_LV;
        treasureData.t_14_LV = t_14_LV;
        treasureData.t_15_LV = t_15_LV;
        treasureData.t_16_LV = t_16_LV;
        treasureData.t_17_LV = t_17_LV;
        treasureData.t_18_LV = t_18_LV;
        treasureData.t_19_LV = t_19_LV;
        treasureData.t_20_LV = t_20_LV;
        treasureData.t_21_LV = t_21_LV;
        treasureData.t_22_LV = t_22_LV;
        treasureData.t_23_LV = t_23_LV;

        treasureDatas.Add(treasureData);

        // Writes to the same file name that Load checks for, so a Save followed by Load
        // round-trips these 46 values.
        TreasureDataIO.WriteTreasureData(treasureDatas, Application.persistentDataPath + "/TreasureManager.xml");
    }

    /// <summary>
    /// When no save file exists, the fields keep their inspector values, but the labels, Treasure
    /// levels and icons below are still refreshed from them.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/TreasureManager.xml"))
        {
            path = Application.persistentDataPath + "/TreasureManager.xml";

            // path was assigned on the line above, so this test is always true here.
            if (path != null)
            {
                List<TreasureData> treasureDatas = TreasureDataIO.ReadTreasureData(path);

                // Each record overwrites every field, so with several records the last one wins;
                // an empty list leaves the fields unchanged.
                for (int i = 0; i < treasureDatas.Count; i++)
                {
                    t_hasCheck_1 = treasureDatas[i].t_hasCheck_1;
                    t_hasCheck_2 = treasureDatas[i].t_hasCheck_2;
                    t_hasCheck_3 = treasureDatas[i].t_hasCheck_3;
                    t_hasCheck_4 = treasureDatas[i].t_hasCheck_4;
                    t_hasCheck_5 = treasureDatas[i].t_hasCheck_5;
                    t_hasCheck_6 = treasureDatas[i].t_hasCheck_6;
                    t_hasCheck_7 = treasureDatas[i].t_hasCheck_7;
                    t_hasCheck_8 = treasureDatas[i].t_hasCheck_8;
                    t_hasCheck_9 = treasureDatas[i].t_hasCheck_9;
                    t_hasCheck_10 = treasureDatas[i].t_hasCheck_10;
                    t_hasCheck_11 = treasureDatas[i].t_hasCheck_11;
                    t_hasCheck_12 = treasureDatas[i].t_hasCheck_12;
                    t_hasCheck_13 = treasureDatas[i].t_hasCheck_13;
                    t_hasCheck_14 = treasureDatas[i].t_hasCheck_14;
                    t_hasCheck_15 = treasureDatas[i].t_hasCheck_15;
                    t_hasCheck_16 = treasureDatas[i].t_hasCheck_16;
                    t_hasCheck_17 = treasureDatas[i].t_hasCheck_17;
                    t_hasCheck_18 = treasureDatas[i].t_hasCheck_18;
                    t_hasCheck_19 = treasureDatas[i].t_hasCheck_19;
                    t_hasCheck_20 = treasureDatas[i].t_hasCheck_20;
                    t_hasCheck_21 = treasureDatas[i].t_hasCheck_21;
                    t_hasCheck_22 = treasureDatas[i].t_hasCheck_22;
                    t_hasCheck_23 = treasureDatas[i].t_hasCheck_23;
                    
                    t_1_LV = treasureDatas[i].t_1_LV;
                    t_2_LV = treasureDatas[i].t_2_LV;
                    t_3_LV = treasureDatas[i].t_3_LV;
                    t_4_LV = treasureDatas[i].t_4_LV;
                    t_5_LV = treasureDatas[i].t_5_LV;
                    t_6_LV = treasureDatas[i].t_6_LV;
                    t_7_LV = treasureDatas[i].t_7_LV;
                    t_8_LV = treasureDatas[i].t_8_LV;
                    t_9_LV = treasureDatas[i].t_9_LV;
                    t_10_LV = treasureDatas[i].t_10_LV;
                    t_11_LV = treasureDatas[i].t_11_LV;
                    t_12_LV = treasureDatas[i].t_12_LV;
                    t_13_LV = treasureDatas[i].t_13_LV;
                    t_14_LV = treasureDatas[i].t_14_LV;
                    t_15_LV = treasureDatas[i].t_15_LV;
                    t_16_LV = treasureDatas[i].t_16_LV;
                    t_17_LV = treasureDatas[i].t_17_LV;
                    t_18_LV = treasureDatas[i].t_18_LV;
                    t_19_LV = treasureDatas[i].t_19_LV;
                    t_20_LV = treasureDatas[i].t_20_LV;
                    t_21_LV = treasureDatas[i].t_21_LV;
                    t_22_LV = treasureDatas[i].t_22_LV;
                    t_23_LV = treasureDatas[i].t_23_LV;
                }
            }
        }
        // Runs whether or not a save was found, so the labels always match the current levels.
        t_1_Text.text = "LV." + t_1_LV;
        t_2_Text.text = "LV." + t_2_LV;
        t_3_Text.text = "LV." + t_3_LV;
        t_4_Text.text = "LV." + t_4_LV;
        t_5_Text.text = "LV." + t_5_LV;
        t_6_Text.text = "LV." + t_6_LV;
        t_7_Text.text = "LV." + t_7_LV;
        t_8_Text.text = "LV." + t_8_LV;
        t_9_Text.text = "LV." + t_9_LV;
        t_10_Text.text = "LV." + t_10_LV;
        t_11_Text.text = "LV." + t_11_LV;
        t_12_Text.text = "LV." + t_12_LV;
        t_13_Text.text = "LV." + t_13_LV;
        t_14_Text.text = "LV." + t_14_LV;
        t_15_Text.text = "LV." + t_15_LV;
        t_16_Text.text = "LV." + t_16_LV;
        t_17_Text.text = "LV." + t_17_LV;
        t_18_Text.text = "LV." + t_18_LV;
        t_19_Text.text = "LV." + t_19_LV;
        t_20_Text.text = "LV." + t_20_LV;
        t_21_Text.text = "LV." + t_21_LV;
        t_22_Text.text = "LV." + t_22_LV;
        t_23_Text.text = "LV." + t_23_LV;

        // ApplyTreasure reads treasureN.lv rather than t_n_LV, so bonuses only reflect a level
        // once this copy has run.
        treasure1.lv = t_1_LV;
        treasure2.lv = t_2_LV;
        treasure3.lv = t_3_LV;
        treasure4.lv = t_4_LV;
        treasure5.lv = t_5_LV;
        treasure6.lv = t_6_LV;
        treasure7.lv = t_7_LV;
        treasure8.lv = t_8_LV;
        treasure9.lv = t_9_LV;
        treasure10.lv = t_10_LV;
        treasure11.lv = t_11_LV;
        treasure12.lv = t_12_LV;
        treasure13.lv = t_13_LV;
        treasure14.lv = t_14_LV;
        treasure15.lv = t_15_LV;
        treasure16.lv = t_16_LV;
        treasure17.lv = t_17_LV;
        treasure18.lv = t_18_LV;
        treasure19.lv = t_19_LV;
        treasure20.lv = t_20_LV;
        treasure21.lv = t_21_LV;
        treasure22.lv = t_22_LV;
        treasure23.lv = t_23_LV;

        // Owned icons are tinted after the flags have been restored.
        ViewImage();
    }
    /// <summary>
    /// Index i holds treasure(i+1), in slot order. The entries are the inspector references, so
    /// treasureList and the treasureN fields point at the same components.
    /// </summary>
    public void CreateArrayTreasureList()
    {
        treasureList = new List<Treasure>() { treasure1, treasure2, treasure3, treasure4, treasure5, treasure6, treasure7, treasure8, treasure9,
            treasure10, treasure11, treasure12, treasure13, treasure14, treasure15, treasure16, treasure17, treasure18, treasure19,
            treasure20, treasure21, treasure22, treasure23};
    }
    /// <summary>
    /// Only ever sets owned icons to white. An unowned slot is never recoloured here, so it keeps
    /// whatever tint it already had.
    /// </summary>
    public void ViewImage()
    {
        if (t_hasCheck_1.Equals(true))
        {
            treasure1.image.color = Color.white;
        }
        if (t_hasCheck_2.Equals(true))
        {
            treasure2.image.color = Color.white;
        }
        if (t_hasCheck_3.Equals(true))
        {
            treasure3.image.color = Color.white;
        }
        if (t_hasCheck_4.Equals(true))
        {
            treasure4.image.color = Color.white;
        }
        if (t_hasCheck_5.Equals(true))
        {
            treasure5.image.color = Color.white;
        }
        if (t_hasCheck_6.Equals(true))
        {
            treasure6.image.color = Color.white;
        }
        if (t_hasCheck_7.Equals(true))
        {
            treasure7.image.color = Color.white;
        }
        if (t_hasCheck_8.Equals(true))
        {
            treasure8.image.color = Color.white;
        }
        if (t_hasCheck_9.Equals(true))
        {
            treasure9.image.color = Color.white;
        }
        if (t_hasCheck_10.Equals(true))
        {
            treasure10.image.color = Color.white;
        }
        if (t_hasCheck_11.Equals(true))
        {
            treasure11.image.color = Color.white;
        }
        if (t_hasCheck_12.Equals(true))
        {
            treasure12.image.color = Color.white;
        }
        if (t_hasCheck_13.Equals(true))
        {
            treasure13.image.color = Color.white;
        }
        if (t_hasCheck_14.Equals(true))
        {
            treasure14.image.color = Color.white;
        }
        if (t_hasCheck_15.Equals(true))
        {
            treasure15.image.color = Color.white;
        }
        if (t_hasCheck_16.Equals(true))
        {
            treasure16.image.color = Color.white;
        }
        if (t_hasCheck_17.Equals(true))
        {
            treasure17.image.color = Color.white;
        }
        if (t_hasCheck_18.Equals(true))
        {
            treasure18.image.color = Color.white;
        }
        if (t_hasCheck_19.Equals(true))
        {
            treasure19.image.color = Color.white;
        }
        if (t_hasCheck_20.Equals(true))
        {
            treasure20.image.color = Color.white;
        }
        if (t_hasCheck_21.Equals(true))
        {
            treasure21.image.color = Color.white;
        }
        if (t_hasCheck_22.Equals(true))
        {
            treasure22.image.color = Color.white;
        }
        if (t_hasCheck_23.Equals(true))
        {
            treasure23.image.color = Color.white;
        }
    }
    /// <summary>
    /// num is a soldier layer: 10 sword, 11 lancer, 12 longbow. Any other value only updates the
    /// castle key/gold rates and addGold.
    /// </summary>
    public void ApplyTreasure(int num)
    {
        // 키, 골드 보물
        enemyCastle.keyPer = enemyCastle.defaultKeyPer;
        // Resetting from the defaults first keeps repeated calls from stacking. For example, with
        // defaultKeyPer 10 and treasure23 at lv 2, status 3, keyPer becomes 16 and goldPer drops
        // by 6 from its default.
        enemyCastle.goldPer = enemyCastle.defaultGoldPer;
        enemyCastle.keyPer += treasure23.lv*treasure23.status;
        enemyCastle.goldPer -= treasure23.lv * treasure23.status;
        // This is an assignment, not an addition, so addGold is 0 whenever treasure11.lv is 0.
        PlayerController.instance.addGold = treasure11.lv * treasure11.status;


        switch (num)
        {
            case 10:
                // The controller is fetched once and then kept. Unity's == also reports a
                // destroyed component as null, which triggers a fresh fetch.
                if (swordController == null)
                {
                    swordController = mySoldierManager.swordController;
                }
                if (swordController != null)
                {
                    //t_damage
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        // Type 0 counts for every class and type 1 only for the sword. Each match
                        // adds status times lv percentage points.
                        if (treasureList[i].type.Equals(0) || treasureList[i].type.Equals(1)) // 보물리스트[i]의 타입이 0 또는 1인가 -> 모두 or 대검 타입
                        {
                            t_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    swordController.t_damage = t_temp;
                    // Base damage before treasures is the default plus one atkInc for every attack
                    // upgrade level held by UpgradeSystem.
                    damage_temp = swordController.defaultDamage + (UpgradeSystem.instance.atkInc_LV * swordController.atkInc);
                    // t_damage is a percentage of the pre-treasure damage. For example, base 20 +
                    // 3×5 = 35 with t_damage 20 gives 35 + 7 = 42. Convert.ToInt32 rounds halves
                    // to even, so 2.5 becomes 2 and 3.5 becomes 4.
                    swordController.damage = damage_temp + Convert.ToInt32((swordController.t_damage / 100.0) * damage_temp);
                    // Clearing the scratch values here keeps the next class or call from
                    // inheriting this sum.
                    t_temp = 0;
                    damage_temp = 0;

                    //maxHp
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        // Type 50 adds a flat amount of HP rather than a percentage.
                        if (treasureList[i].type.Equals(50)) // 보물리스트[i]의 타입이 50인가 -> 체력
                        {
                            health_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    // For example, defaultMaxHp 100 with maxHpInc_LV 2 × maxHpInc 10 and 30 from
                    // treasures gives 150.
                    swordController.maxHp = swordController.defaultMaxHp + (UpgradeSystem.instance.maxHpInc_LV * swordController.maxHpInc) + health_temp;
                    health_temp = 0;
                    
                    // 대미지 반사
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        // The total of type-98 treasures is stored as t_shootedDamage on the
                        // controller.
                        if (treasureList[i].type.Equals(98)) // 보물리스트[i]의 타입이 98인가 -> 받는 대미지 감소
                        {
                            shootedDamage_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    swordController.t_shootedDamage = shootedDamage_temp;
                    shootedDamage_temp = 0;
                    // Zeroed and then set from treasure17 alone, so absorption never accumulates
                    // across calls.
                    swordController.hpAbsorption = 0;
                    swordController.hpAbsorption += (treasure17.lv * treasure17.status);

                    // 넉백
                    swordController.knockBackPer = 10;
                    swordController.knockBackPer += (treasure15.lv * treasure15.status);
                }
                break;
            // Same steps as the sword case, except the damage loop counts types 0 and 2.
            case 11:
                if (lancerController == null)
                {
                    lancerController = mySoldierManager.lancerController;
                }
                if (lancerController != null)
                {
                    //t_damage
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        // Type 2 treasures boost only the lancer; type 0 boosts every class.
                        if (treasureList[i].type.Equals(0) || treasureList[i].type.Equals(2)) // 보물리스트[i]의 타입이 0 또는 2인가 -> 모두 or 창 타입
                        {
                            t_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    lancerController.t_damage = t_temp;
                    damage_temp = lancerController.defaultDamage + (UpgradeSystem.instance.atkInc_LV * lancerController.atkInc);
                    lancerController.damage = damage_temp + Convert.ToInt32((lancerController.t_damage / 100.0) * damage_temp);
                    t_temp = 0;
                    damage_temp = 0;

                    //maxHp
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        if (treasureList[i].type.Equals(50)) // 보물리스트[i]의 타입이 50인가 -> 체력
                        {
                            health_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    lancerController.maxHp = lancerController.defaultMaxHp + (UpgradeSystem.instance.maxHpInc_LV * lancerController.maxHpInc) + health_temp;
                    health_temp = 0;

                    // 대미지 반사
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        if (treasureList[i].type.Equals(98)) // 보물리스트[i]의 타입이 98인가 -> 받는 대미지 감소
                        {
                            shootedDamage_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    lancerController.t_shootedDamage = shootedDamage_temp;
                    shootedDamage_temp = 0;
                    lancerController.hpAbsorption = 0;
                    lancerController.hpAbsorption += (treasure17.lv * treasure17.status);

                    // 넉백
                    lancerController.knockBackPer = 10;
                    lancerController.knockBackPer += (treasure15.lv * treasure15.status);
                }
                break;
            // Same steps as the sword case, except the damage loop counts types 0 and 3.
            case 12:
                if (longBowController == null)
                {
                    longBowController = mySoldierManager.longBowController;
                }
                if (longBowController != null)
                {
                    //t_damage
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        // Type 3 treasures boost only the longbow; type 0 boosts every class.
                        if (treasureList[i].type.Equals(0) || treasureList[i].type.Equals(3)) // 보물리스트[i]의 타입이 0 또는 3인가 -> 모두 or 장궁 타입
                        {
                            t_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    longBowController.t_damage = t_temp;
                    damage_temp = longBowController.defaultDamage + (UpgradeSystem.instance.atkInc_LV * longBowController.atkInc);
                    longBowController.damage = damage_temp + Convert.ToInt32((longBowController.t_damage / 100.0) * damage_temp);
                    t_temp = 0;
                    damage_temp = 0;

                    //maxHp
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        if (treasureList[i].type.Equals(50)) // 보물리스트[i]의 타입이 50인가 -> 체력
                        {
                            health_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    longBowController.maxHp = longBowController.defaultMaxHp + (UpgradeSystem.instance.maxHpInc_LV * longBowController.maxHpInc) + health_temp;
                    health_temp = 0;

                    // 대미지 반사
                    for (int i = 0; i < treasureList.Count; i++)
                    {
                        if (treasureList[i].type.Equals(98)) // 보물리스트[i]의 타입이 98인가 -> 받는 대미지 감소
                        {
                            shootedDamage_temp += treasureList[i].status * treasureList[i].lv;
                        }
                    }
                    longBowController.t_shootedDamage = shootedDamage_temp;
                    shootedDamage_temp = 0;
                    longBowController.hpAbsorption = 0;
                    longBowController.hpAbsorption += (treasure17.lv * treasure17.status);

                    // 넉백
                    longBowController.knockBackPer = 10;
                    longBowController.knockBackPer += (treasure15.lv * treasure15.status);
                }
                break;
        }
    }
}
