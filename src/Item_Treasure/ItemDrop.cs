/*
 * Shows a pop-up for each reward the player receives and applies the reward to the game's other
 * singleton managers. Each public drop method opens the same window, fills its image, name and
 * info text, and updates and saves one of KeyManager, SkillManager, TreasureManager or
 * PlayerController. KeyDrop rolls a key tier from the current wave; the relic methods roll among
 * fixed treasure pools and retry when they hit a maxed treasure. Every drop that shows the window
 * restarts the Count coroutine, which closes the window after three seconds unless it is closed by
 * hand first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemDrop : MonoBehaviour {

    /// <summary>
    /// One window is reused for every drop; later drops overwrite the image and texts of earlier
    /// ones.
    /// </summary>
    public GameObject itemDropWindow;
    public Image itemImage;
    public Text itemNameText;
    public Text itemInfoText;
    [Header("KeyPer")]
    public int normalPer;
    public int hardPer;
    /// <summary>
    /// Roll result of the latest KeyDrop; no other method here reads it.
    /// </summary>
    private int ran;
    [Header("SkillItem")]
    public Sprite oneSwordSkill1;
    public Sprite oneSwordSkill2;
    public Sprite oneSwordSkill3;
    public Sprite lancerSkill1;
    public Sprite lancerSkill2;
    public Sprite lancerSkill3;
    public Sprite longBowSKill1;
    public Sprite longBowSKill2;
    public Sprite longBowSKill3;
    [Header("Treasure")]
    public Treasure treasure1;
    public Treasure treasure2;
    public Treasure treasure3;
    public Treasure treasure4;
    public Treasure treasure5;
    public Treasure treasure6;
    public Treasure treasure7;
    public Treasure treasure8;
    public Treasure treasure9;
    public Treasure treasure10;
    public Treasure treasure11;
    public Treasure treasure12;
    public Treasure treasure13;
    public Treasure treasure14;
    public Treasure treasure15;
    public Treasure treasure16;
    public Treasure treasure17;
    public Treasure treasure18;
    public Treasure treasure19;
    public Treasure treasure20;
    public Treasure treasure21;
    public Treasure treasure22;
    public Treasure treasure23;
    [Header("Gold && Dia")]
    public Sprite gold;
    public Sprite dia;

    public SwordController swordController;
    public LancerController lancerController;
    public LongBowController longBowController;

    private MySoldierManager mySoldierManager;

    /// <summary>
    /// Set in Awake so other scripts can call the drop methods through ItemDrop.instance.
    /// </summary>
    public static ItemDrop instance = null;

    public void Awake()
    {
        // Set in Awake rather than Start so callers that run in their own Start already find it
        // assigned.
        instance = this; 
    }

    // Use this for initialization
    public void Start()
    {
        // The scene must contain an object tagged "MySoldierManager" with that component, or
        // GetComponent is called on null and Start throws.
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();
        // Hidden at start so the window only appears once a drop method opens it.
        itemDropWindow.SetActive(false);
    }

    /// <summary>
    /// Grants one random key, lion or gorilla, whose tier depends on the wave reached, then saves
    /// the key counts and refreshes their text.
    /// </summary>
    public void KeyDrop()
    {
        itemDropWindow.SetActive(true);

        // The wave picks which part of the 0–100 scale is rolled; Random.Range with ints excludes
        // its upper bound. With hardPer 10 and normalPer 30: wave 151+ rolls 0–9 and always gets
        // hard; wave 91–150 rolls 0–39, hard for 0–9 (25%) and normal otherwise; wave 51–90 rolls
        // 10–39 and always gets normal; below 51 it rolls 40–100 and always gets easy.
        if (GameSystem.instance.currentWave >= 151)
             ran = Random.Range(0, hardPer);
        else if (GameSystem.instance.currentWave >= 91)
            ran = Random.Range(0, normalPer + hardPer);
        else if (GameSystem.instance.currentWave >= 51)
            ran = Random.Range(hardPer, hardPer + normalPer);
        else 
            ran = Random.Range(normalPer + hardPer, 100 + 1);

        // The ranges above decide the tier; the inner Random.Range(0, 2) in each tier then chooses
        // lion (0) or gorilla (1) with equal odds.
        if (ran < hardPer)
            switch (Random.Range(0, 2))
            {

                // Each case sets the key image, name and info text and adds one to the matching
                // KeyManager count.
                case 0:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.lionKey_Hard_Image;
                    itemNameText.text = "사자의 열쇠(어려움)";
                    itemInfoText.text = "사자를 소환할 수 있을것 같다";
                    KeyManager.instance.lionKey_Hard_Num++;
                    break;
                case 1:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.gorillaKey_Hard_Image;
                    itemNameText.text = "고릴라의 열쇠(어려움)";
                    itemInfoText.text = "고릴라를 소환할 수 있을것 같다";
                    KeyManager.instance.gorillaKey_Hard_Num++;
                    break;

            }

        else if (ran >= hardPer && ran < hardPer + normalPer)
            switch (Random.Range(0, 2))
            {

                case 0:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.lionKey_Normal_Image;
                    itemNameText.text = "사자의 열쇠(일반)";
                    itemInfoText.text = "사자를 소환할 수 있을것 같다";
                    KeyManager.instance.lionKey_Normal_Num++;
                    break;
                case 1:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.gorillaKey_Normal_Image;
                    itemNameText.text = "고릴라의 열쇠(일반)";
                    itemInfoText.text = "고릴라를 소환할 수 있을것 같다";
                    KeyManager.instance.gorillaKey_Normal_Num++;
                    break;

            }

        else
            switch (Random.Range(0, 2))
            {

                case 0:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.lionKey_Easy_Image;
                    itemNameText.text = "사자의 열쇠(쉬움)";
                    itemInfoText.text = "사자를 소환할 수 있을것 같다";
                    KeyManager.instance.lionKey_Easy_Num++;
                    break;
                case 1:
                    itemImage.GetComponent<Image>().sprite = KeyManager.instance.gorillaKey_Easy_Image;
                    itemNameText.text = "고릴라의 열쇠(쉬움)";
                    itemInfoText.text = "고릴라를 소환할 수 있을것 같다";
                    KeyManager.instance.gorillaKey_Easy_Num++;
                    break;

            }

        // Saves before refreshing the text, so the stored counts already include the new key.
        KeyManager.instance.Save();
        KeyManager.instance.SetKeyText();
        // Count is started by name, so stopping it by name first cancels any earlier three-second
        // timer and the new drop stays visible for the full three seconds.
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// num picks the class whose first skill is granted: 0 sword, 1 lancer, 2 long bow. Any other
    /// value still opens the window with the previous contents and grants nothing.
    /// </summary>
    public void DropItem_Skill1(int num)
    {
        itemDropWindow.SetActive(true);

        // Each case grants the skill through SkillManager and saves straight away.
        switch (num)
        {
            case 0:
                itemImage.GetComponent<Image>().sprite = oneSwordSkill1;
                itemNameText.text = "기사 1번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetOneSwordSkill1();
                SkillManager.instance.Save();
                break;
            case 1:
                itemImage.GetComponent<Image>().sprite = lancerSkill1;
                itemNameText.text = "랜서 1번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLancerSkill1();
                SkillManager.instance.Save();
                break;
            case 2:
                itemImage.GetComponent<Image>().sprite = longBowSKill1;
                itemNameText.text = "롱보우 1번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLongBowSkill1();
                SkillManager.instance.Save();
                break;
        }
        // Restarts the auto-close timer as in KeyDrop.
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Same mapping as DropItem_Skill1 for each class's second skill.
    /// </summary>
    public void DropItem_Skill2(int num)
    {
        itemDropWindow.SetActive(true);

        switch (num)
        {
            case 0:
                itemImage.GetComponent<Image>().sprite = oneSwordSkill2;
                itemNameText.text = "기사 2번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetOneSwordSkill2();
                SkillManager.instance.Save();
                break;
            case 1:
                itemImage.GetComponent<Image>().sprite = lancerSkill2;
                itemNameText.text = "랜서 2번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLancerSkill2();
                SkillManager.instance.Save();
                break;
            case 2:
                itemImage.GetComponent<Image>().sprite = longBowSKill2;
                itemNameText.text = "롱보우 2번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLongBowSkill2();
                SkillManager.instance.Save();
                break;
        }
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Same mapping as DropItem_Skill1 for each class's third skill.
    /// </summary>
    public void DropItem_Skill3(int num)
    {
        itemDropWindow.SetActive(true);

        switch (num)
        {
            case 0:
                itemImage.GetComponent<Image>().sprite = oneSwordSkill3;
                itemNameText.text = "기사 3번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetOneSwordSkill3();
                SkillManager.instance.Save();
                break;
            case 1:
                itemImage.GetComponent<Image>().sprite = lancerSkill3;
                itemNameText.text = "랜서 3번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLancerSkill3();
                SkillManager.instance.Save();
                break;
            case 2:
                itemImage.GetComponent<Image>().sprite = longBowSKill3;
                itemNameText.text = "롱보우 3번 스킬";
                itemInfoText.text = "-";
                SkillManager.instance.GetLongBowSkill3();
                SkillManager.instance.Save();
                break;
        }
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Raises one random treasure of the normal pool (treasures 1, 2, 3, 22, 7, 15, 17 and 11) by
    /// one level. The guard above returns without opening the window once all eight are at max
    /// level.
    /// </summary>
    public void DropItem_RelicNormal()
    {
        // 모든 보물이 최대 레벨이면 줄 보물이 없음
        if (treasure1.lv >= treasure1.maxLv && treasure2.lv >= treasure2.maxLv && treasure3.lv >= treasure3.maxLv
            && treasure22.lv >= treasure22.maxLv && treasure7.lv >= treasure7.maxLv && treasure15.lv >= treasure15.maxLv
            && treasure17.lv >= treasure17.maxLv && treasure11.lv >= treasure11.maxLv)
            return;

        // Only reached when at least one pool member is below max level, which is what lets the
        // retry below end.
        itemDropWindow.SetActive(true);

        // Each of the eight pool members has a 1 in 8 chance per attempt.
        switch (Random.Range(0, 8))
        {
            case 0:
                // If the picked treasure is maxed the method calls itself and rolls again. The
                // nested call shows, applies and restarts the timer itself; when it returns, this
                // call still runs the ApplyTreasure call and the timer restart after the switch.
                if (treasure1.lv < treasure1.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure1.image.sprite;
                    itemNameText.text = treasure1.name;
                    itemInfoText.text = treasure1.info;
                    // TreasureManager's counter holds the level: it is incremented first and then
                    // copied into treasure1.lv, so both read the same value.
                    TreasureManager.instance.t_1_LV++;
                    treasure1.lv = TreasureManager.instance.t_1_LV;
                    // Level label is "LV." plus the new level, e.g. "LV.3" after going from 2 to
                    // 3.
                    TreasureManager.instance.t_1_Text.text = "LV." + TreasureManager.instance.t_1_LV;
                    // Marks the treasure as owned and sets its TreasureManager image to white
                    // before saving.
                    TreasureManager.instance.t_hasCheck_1 = true;
                    TreasureManager.instance.treasure1.image.color = Color.white;
                    TreasureManager.instance.Save();

                    break;
                }
                else
                    DropItem_RelicNormal();
                break;

            case 1:
                if (treasure2.lv < treasure2.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure2.image.sprite;
                    itemNameText.text = treasure2.name;
                    itemInfoText.text = treasure2.info;
                    TreasureManager.instance.t_2_LV++;
                    treasure2.lv = TreasureManager.instance.t_2_LV;
                    TreasureManager.instance.t_2_Text.text = "LV." + TreasureManager.instance.t_2_LV;
                    TreasureManager.instance.t_hasCheck_2 = true;
                    TreasureManager.instance.treasure2.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;

            case 2:
                if (treasure3.lv < treasure3.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure3.image.sprite;
                    itemNameText.text = treasure3.name;
                    itemInfoText.text = treasure3.info;
                    TreasureManager.instance.t_3_LV++;
                    treasure3.lv = TreasureManager.instance.t_3_LV;
                    TreasureManager.instance.t_3_Text.text = "LV." + TreasureManager.instance.t_3_LV;
                    TreasureManager.instance.t_hasCheck_3 = true;
                    TreasureManager.instance.treasure3.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;

            case 3:
                if (treasure22.lv < treasure22.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure22.image.sprite;
                    itemNameText.text = treasure22.name;
                    itemInfoText.text = treasure22.info;
                    TreasureManager.instance.t_22_LV++;
                    treasure22.lv = TreasureManager.instance.t_22_LV;
                    TreasureManager.instance.t_22_Text.text = "LV." + TreasureManager.instance.t_22_LV;
                    TreasureManager.instance.t_hasCheck_22 = true;
                    TreasureManager.instance.treasure22.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;

            case 4:
                if (treasure7.lv < treasure7.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure7.image.sprite;
                    itemNameText.text = treasure7.name;
                    itemInfoText.text = treasure7.info;
                    TreasureManager.instance.t_7_LV++;
                    treasure7.lv = TreasureManager.instance.t_7_LV;
                    TreasureManager.instance.t_7_Text.text = "LV." + TreasureManager.instance.t_7_LV;
                    TreasureManager.instance.t_hasCheck_7 = true;
                    TreasureManager.instance.treasure7.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;

            case 5:
                if (treasure15.lv < treasure15.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure15.image.sprite;
                    itemNameText.text = treasure15.name;
                    itemInfoText.text = treasure15.info;
                    TreasureManager.instance.t_15_LV++;
                    treasure15.lv = TreasureManager.instance.t_15_LV;
                    TreasureManager.instance.t_15_Text.text = "LV." + TreasureManager.instance.t_15_LV;
                    TreasureManager.instance.t_hasCheck_15 = true;
                    TreasureManager.instance.treasure15.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;
            case 6:
                if (treasure17.lv < treasure17.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure17.image.sprite;
                    itemNameText.text = treasure17.GetComponent<Treasure>().name;
                    itemInfoText.text = treasure17.GetComponent<Treasure>().info;
                    TreasureManager.instance.t_17_LV++;
                    treasure17.lv = TreasureManager.instance.t_17_LV;
                    TreasureManager.instance.t_17_Text.text = "LV." + TreasureManager.instance.t_17_LV;
                    TreasureManager.instance.t_hasCheck_17 = true;
                    TreasureManager.instance.treasure17.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;
            case 7:
                if (treasure11.lv < treasure11.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure11.image.sprite;
                    itemNameText.text = treasure11.GetComponent<Treasure>().name;
                    itemInfoText.text = treasure11.GetComponent<Treasure>().info;
                    TreasureManager.instance.t_11_LV++;
                    treasure11.lv = TreasureManager.instance.t_11_LV;
                    TreasureManager.instance.t_11_Text.text = "LV." + TreasureManager.instance.t_11_LV;
                    TreasureManager.instance.t_hasCheck_11 = true;
                    TreasureManager.instance.treasure11.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicNormal();
                break;
        }

        // Applies treasure effects for the player's layer after the level change.
        TreasureManager.instance.ApplyTreasure(PlayerController.instance.player.layer);
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Same flow as DropItem_RelicNormal for the rare pool of treasures 4, 5, 6, 8 and 23,
    /// returning without opening the window once all five are at max level.
    /// </summary>
    public void DropItem_RelicRare()
    {
        // 모든 보물이 최대 레벨이면 줄 보물이 없음
        if (treasure4.lv >= treasure4.maxLv && treasure5.lv >= treasure5.maxLv && treasure6.lv >= treasure6.maxLv
            && treasure8.lv >= treasure8.maxLv && treasure23.lv >= treasure23.maxLv)
            return;

        itemDropWindow.SetActive(true);

        // Each of the five pool members has a 1 in 5 chance per attempt; a maxed pick recurses as
        // in the normal pool.
        switch (Random.Range(0, 5))
        {
            case 0:
                // Level is incremented in TreasureManager, copied to the treasure, shown as "LV."
                // plus level, flagged as owned and saved.
                if (treasure4.lv < treasure4.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure4.image.sprite;
                    itemNameText.text = treasure4.GetComponent<Treasure>().name;
                    itemInfoText.text = treasure4.GetComponent<Treasure>().info;
                    TreasureManager.instance.t_4_LV++;
                    treasure4.lv = TreasureManager.instance.t_4_LV;
                    TreasureManager.instance.t_4_Text.text = "LV." + TreasureManager.instance.t_4_LV;
                    TreasureManager.instance.t_hasCheck_4 = true;
                    TreasureManager.instance.treasure4.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicRare();
                break;

            case 1:
                if (treasure5.lv < treasure5.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure5.image.sprite;
                    itemNameText.text = treasure5.name;
                    itemInfoText.text = treasure5.info;
                    TreasureManager.instance.t_5_LV++;
                    treasure5.lv = TreasureManager.instance.t_5_LV;
                    TreasureManager.instance.t_5_Text.text = "LV." + TreasureManager.instance.t_5_LV;
                    TreasureManager.instance.t_hasCheck_5 = true;
                    TreasureManager.instance.treasure5.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicRare();
                break;

            case 2:
                if (treasure6.lv < treasure6.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure6.image.sprite;
                    itemNameText.text = treasure6.name;
                    itemInfoText.text = treasure6.info;
                    TreasureManager.instance.t_6_LV++;
                    treasure6.lv = TreasureManager.instance.t_6_LV;
                    TreasureManager.instance.t_6_Text.text = "LV." + TreasureManager.instance.t_6_LV;
                    TreasureManager.instance.t_hasCheck_6 = true;
                    TreasureManager.instance.treasure6.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicRare();
                break;

            case 3:
                if (treasure8.lv < treasure8.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure8.image.sprite;
                    itemNameText.text = treasure8.GetComponent<Treasure>().name;
                    itemInfoText.text = treasure8.GetComponent<Treasure>().info;
                    TreasureManager.instance.t_8_LV++;
                    treasure8.lv = TreasureManager.instance.t_8_LV;
                    TreasureManager.instance.t_8_Text.text = "LV." + TreasureManager.instance.t_8_LV;
                    TreasureManager.instance.t_hasCheck_8 = true;
                    TreasureManager.instance.treasure8.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicRare();
                break;

            case 4:
                if (treasure23.lv < treasure23.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure23.image.sprite;
                    itemNameText.text = treasure23.GetComponent<Treasure>().name;
                    itemInfoText.text = treasure23.GetComponent<Treasure>().info;
                    TreasureManager.instance.t_23_LV++;
                    treasure23.lv = TreasureManager.instance.t_23_LV;
                    TreasureManager.instance.t_23_Text.text = "LV." + TreasureManager.instance.t_23_LV;
                    TreasureManager.instance.t_hasCheck_23 = true;
                    TreasureManager.instance.treasure23.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicRare();
                break;
        }

        TreasureManager.instance.ApplyTreasure(PlayerController.instance.player.layer);
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Same flow for the unique pool of treasures 9 and 10; it returns without opening the window
    /// when both are at max level.
    /// </summary>
    public void DropItem_RelicUnique()
    {
        // 모든 보물이 최대 레벨이면 줄 보물이 없음
        if (treasure9.lv >= treasure9.maxLv && treasure10.lv >= treasure10.maxLv)
            return;

        itemDropWindow.SetActive(true);

        // Even odds between the two; if only one can still level, a roll landing on the maxed one
        // recurses until the other is picked.
        switch (Random.Range(0, 2))
        {
            case 0:
                if (treasure9.lv < treasure9.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure9.image.sprite;
                    itemNameText.text = treasure9.name;
                    itemInfoText.text = treasure9.info;
                    TreasureManager.instance.t_9_LV++;
                    treasure9.lv = TreasureManager.instance.t_9_LV;
                    TreasureManager.instance.t_9_Text.text = "LV." + TreasureManager.instance.t_9_LV;
                    TreasureManager.instance.t_hasCheck_9 = true;
                    TreasureManager.instance.treasure9.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicUnique();
                break;
            case 1:
                if (treasure10.lv < treasure10.maxLv)
                {
                    itemImage.GetComponent<Image>().sprite = treasure10.image.sprite;
                    itemNameText.text = treasure10.name;
                    itemInfoText.text = treasure10.info;
                    TreasureManager.instance.t_10_LV++;
                    treasure10.lv = TreasureManager.instance.t_10_LV;
                    TreasureManager.instance.t_10_Text.text = "LV." + TreasureManager.instance.t_10_LV;
                    TreasureManager.instance.t_hasCheck_10 = true;
                    TreasureManager.instance.treasure10.image.color = Color.white;
                    TreasureManager.instance.Save();
                    break;
                }
                else
                    DropItem_RelicUnique();
                break;
          }

        TreasureManager.instance.ApplyTreasure(PlayerController.instance.player.layer);
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

   /// <summary>
   /// Grants currency rewards chosen by num; other values open the window with old contents and
   /// grant nothing.
   /// </summary>
   public void DropItem(int num)
    {
        itemDropWindow.SetActive(true);

        switch(num)
        {
            // Clear reward: gold equal to the wave times 23, e.g. wave 10 gives 230, passed to
            // SetGoldText.
            case 0:
                 itemImage.GetComponent<Image>().sprite = gold;
                itemNameText.text = "클리어!";
                // The info text is built from the same product as the amount passed on the next
                // line.
                itemInfoText.text = GameSystem.instance.currentWave*23 + " 골드 획득!";
                PlayerController.instance.SetGoldText(GameSystem.instance.currentWave * 23);
                PlayerController.instance.Save();
                break;
            case 1:
                 itemImage.GetComponent<Image>().sprite = dia;
                itemNameText.text = "광고 보상";
                itemInfoText.text = "다이아 5개 획득!";
                // Adds a fixed 5 diamonds, refreshes the diamond text, then saves.
                PlayerController.instance.diamond += 5;
                PlayerController.instance.GetDiamondText();
                PlayerController.instance.Save();
                break;
           // Reward of gold equal to the wave times 200, e.g. wave 10 gives 2000, added to gold
           // directly and then shown through GetGoldText.
           case 2:
                 itemNameText.text = "광고 보상";
                itemInfoText.text = GameSystem.instance.currentWave * 200 + "골드 획득!";
                itemImage.GetComponent<Image>().sprite = gold;
                PlayerController.instance.gold += GameSystem.instance.currentWave * 200;
                PlayerController.instance.GetGoldText();
                PlayerController.instance.Save();
                break;
        }
        // Restarts the auto-close timer as in KeyDrop.
        StopCoroutine("Count");
        StartCoroutine("Count");
    }

    /// <summary>
    /// Hides the window at once. A running Count is not stopped and will hide it again when its
    /// three seconds end.
    /// </summary>
    public void CloseItemDropWindow()
    {
        itemDropWindow.SetActive(false);
    }

    /// <summary>
    /// Auto-close timer that waits three seconds of scaled game time before hiding the window; the
    /// drop methods stop and restart it by name.
    /// </summary>
    IEnumerator Count()
    {
        yield return new WaitForSeconds(3);
        itemDropWindow.SetActive(false);
    }
}
