/*
 * Tracks which of the nine hero skills are owned, their levels and which slot is equipped, saves
 * them to SkillManager.xml and draws them in the skill window. Pickup and equip buttons change
 * this state and refresh the view; equipping also saves. Before each strike, the hero's Attack
 * loop calls ApplyEquipSkill, which turns the equipped slot and level into skill1State and
 * skillDamage on the current hero. The hero's class comes from the player object's layer, 10 to
 * 12, which selects a block of three skill indices.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public static SkillManager instance;

    // 장착한 스킬: 현재 영웅 직업의 1, 2, 3번 스킬 (하나만)
    public bool equipCheck1;
    public bool equipCheck2;
    public bool equipCheck3;

    // 0~2 기사 1~3번, 3~5 랜서 1~3번, 6~8 롱보우 1~3번
    bool[] hasCheck = new bool[9];
    int[] lv = new int[9]; //스킬 강화 횟수

    public Skill[] skills;           // 스킬창의 아홉 스킬, 위와 같은 순서
    public SkillEquip[] skillEquips; // 장착 슬롯 1~3번

    void Awake()
    {
        instance = this;
    }

    // 전투 중이 아닌 시작에서도 저장된 스킬을 덮어쓰지 않도록
    void Start()
    {
        Load();
    }

    // Save&Load
    public void Save()
    {
        // Always one record: the three equip flags, plus the owned flag and level of each of the
        // nine skills in the index order above.
        List<SkillData> skillDatas = new List<SkillData>();
        SkillData skillData = ScriptableObject.CreateInstance<SkillData>();

        skillData.equipCheck1 = equipCheck1;
        skillData.equipCheck2 = equipCheck2;
        skillData.equipCheck3 = equipCheck3;

        skillData.oneSwordSkill1_hasCheck = hasCheck[0];
        skillData.oneSwordSkill1_Lv = lv[0];
        skillData.oneSwordSkill2_hasCheck = hasCheck[1];
        skillData.oneSwordSkill2_Lv = lv[1];
        skillData.oneSwordSkill3_hasCheck = hasCheck[2];
        skillData.oneSwordSkill3_Lv = lv[2];

        skillData.lancerSkill1_hasCheck = hasCheck[3];
        skillData.lancerSkill1_Lv = lv[3];
        skillData.lancerSkill2_hasCheck = hasCheck[4];
        skillData.lancerSkill2_Lv = lv[4];
        skillData.lancerSkill3_hasCheck = hasCheck[5];
        skillData.lancerSkill3_Lv = lv[5];

        skillData.longBowSkill1_hasCheck = hasCheck[6];
        skillData.longBowSkill1_Lv = lv[6];
        skillData.longBowSkill2_hasCheck = hasCheck[7];
        skillData.longBowSkill2_Lv = lv[7];
        skillData.longBowSkill3_hasCheck = hasCheck[8];
        skillData.longBowSkill3_Lv = lv[8];

        skillDatas.Add(skillData);

        SkillDataIO.WriteSkillData(skillDatas, Application.persistentDataPath + "/SkillManager.xml");
    }

    public void Load()
    {
        // Without a file, hasCheck and lv keep their initial false and 0.
        if (File.Exists(Application.persistentDataPath + "/SkillManager.xml"))
        {
            List<SkillData> skillDatas = SkillDataIO.ReadSkillData(Application.persistentDataPath + "/SkillManager.xml");

            // If the file held several records, the last one wins.
            for (int i = 0; i < skillDatas.Count; i++)
            {
                equipCheck1 = skillDatas[i].equipCheck1;
                equipCheck2 = skillDatas[i].equipCheck2;
                equipCheck3 = skillDatas[i].equipCheck3;

                hasCheck[0] = skillDatas[i].oneSwordSkill1_hasCheck;
                lv[0] = skillDatas[i].oneSwordSkill1_Lv;
                hasCheck[1] = skillDatas[i].oneSwordSkill2_hasCheck;
                lv[1] = skillDatas[i].oneSwordSkill2_Lv;
                hasCheck[2] = skillDatas[i].oneSwordSkill3_hasCheck;
                lv[2] = skillDatas[i].oneSwordSkill3_Lv;

                hasCheck[3] = skillDatas[i].lancerSkill1_hasCheck;
                lv[3] = skillDatas[i].lancerSkill1_Lv;
                hasCheck[4] = skillDatas[i].lancerSkill2_hasCheck;
                lv[4] = skillDatas[i].lancerSkill2_Lv;
                hasCheck[5] = skillDatas[i].lancerSkill3_hasCheck;
                lv[5] = skillDatas[i].lancerSkill3_Lv;

                hasCheck[6] = skillDatas[i].longBowSkill1_hasCheck;
                lv[6] = skillDatas[i].longBowSkill1_Lv;
                hasCheck[7] = skillDatas[i].longBowSkill2_hasCheck;
                lv[7] = skillDatas[i].longBowSkill2_Lv;
                hasCheck[8] = skillDatas[i].longBowSkill3_hasCheck;
                lv[8] = skillDatas[i].longBowSkill3_Lv;
            }
        }
    }

    // 보유한 스킬은 밝게 LV와 함께, 없는 스킬은 어둡게. 장착 슬롯도 갱신
    public void ViewSkill()
    {
        // skills must not be longer than the nine-entry arrays, or indexing hasCheck throws.
        for (int i = 0; i < skills.Length; i++)
        {
            if (hasCheck[i].Equals(true))
            {
                skills[i].skill_image.color = Color.white;
                skills[i].skill_LV_Text.text = "LV." + lv[i];
            }
            else
            {
                skills[i].skill_image.color = new Color(0.3f, 0.3f, 0.3f);
                skills[i].skill_LV_Text.text = string.Empty;
            }
        }

        // All slots are cleared first, so at most one slot is lit afterwards, filled from the
        // equipped skill of the current hero's class.
        AllEquipHighLightedFalse();

        int num = EquipNum();
        if (num != 0 && PlayerController.instance.player != null)
        {
            // E.g. layer 11 with slot 2 gives (11 - 10) * 3 + 2 - 1 = 4, the lancer's second
            // skill.
            int idx = (PlayerController.instance.player.layer - 10) * 3 + num - 1;
            SkillEquip slot = skillEquips[num - 1];
            slot.highLighted.SetActive(true);
            slot.skill_image.sprite = skills[idx].skill_image.sprite;
            slot.skill_image.color = Color.white;
            slot.skill_LV_text.text = "LV." + lv[idx];
        }
    }

    public void AllEquipHighLightedFalse()
    {
        for (int i = 0; i < skillEquips.Length; i++)
        {
            skillEquips[i].highLighted.SetActive(false);
            skillEquips[i].skill_image.sprite = null;
            skillEquips[i].skill_image.color = Color.clear;
            skillEquips[i].skill_LV_text.text = string.Empty;
        }
    }

    // 스킬창의 장착 버튼: num = 1, 2, 3 (현재 영웅 직업의 num번 스킬)
    public void EquipSkill(int num)
    {
        if (PlayerController.instance.player == null)
        {
            return;
        }

        // num is expected to be 1 to 3. Ownership is checked only within the current hero's block.
        if (hasCheck[(PlayerController.instance.player.layer - 10) * 3 + num - 1].Equals(false))
        {
            InfoTextController.instance.Text("보유하지 않은 스킬입니다");
            return;
        }

        // Exactly one flag ends up set, replacing any earlier choice.
        equipCheck1 = num == 1;
        equipCheck2 = num == 2;
        equipCheck3 = num == 3;

        ViewSkill();
        Save();
    }

    // 살아있는 영웅의 스킬 사용과 스킬 데미지: 장착한 스킬 번호와 LV에 따라
    public void ApplyEquipSkill()
    {
        if (PlayerController.instance.player == null)
        {
            return;
        }

        int num = EquipNum();
        // With nothing equipped, num is 0 and idx can be -1. The && below keeps hasCheck from
        // being read in that case.
        int idx = (PlayerController.instance.player.layer - 10) * 3 + num - 1;
        bool use = num != 0 && hasCheck[idx];

        // Same order as the layer mapping: layer 10 sword, 11 lancer, 12 longbow.
        HeroController[] heroes = { MySoldierManager.instance.swordController, MySoldierManager.instance.lancerController, MySoldierManager.instance.longBowController };
        HeroController hero = heroes[PlayerController.instance.player.layer - 10];
        if (hero != null)
        {
            hero.skill1State = use;
            // E.g. damage 50, slot 2, skill LV 1 gives 50 * (2 + 1 + 1) = 200. With no usable
            // skill, the flag is cleared and skill damage is 0.
            hero.skillDamage = use ? hero.damage * (num + 1 + lv[idx]) : 0;
        }
    }

    /// <summary>
    /// Checks the flags in order 1, 2, 3 and returns the first that is set, or 0 if none is.
    /// </summary>
    int EquipNum()
    {
        if (equipCheck1)
        {
            return 1;
        }
        if (equipCheck2)
        {
            return 2;
        }
        if (equipCheck3)
        {
            return 3;
        }
        return 0;
    }

    // 첫 획득은 보유, 이후 획득마다 LV 증가
    void GetSkill(int idx)
    {
        // E.g. the first pickup sets the flag with LV 0 and the second raises it to 1. Nothing is
        // written to disk here.
        if (hasCheck[idx].Equals(true))
        {
            lv[idx]++;
        }
        hasCheck[idx] = true;

        ViewSkill();
    }

    /// <summary>
    /// One button handler per skill, each passing that skill's index in hasCheck order.
    /// </summary>
    public void GetOneSwordSkill1()
    {
        GetSkill(0);
    }

    public void GetOneSwordSkill2()
    {
        GetSkill(1);
    }

    public void GetOneSwordSkill3()
    {
        GetSkill(2);
    }

    public void GetLancerSkill1()
    {
        GetSkill(3);
    }

    public void GetLancerSkill2()
    {
        GetSkill(4);
    }

    public void GetLancerSkill3()
    {
        GetSkill(5);
    }

    public void GetLongBowSkill1()
    {
        GetSkill(6);
    }

    public void GetLongBowSkill2()
    {
        GetSkill(7);
    }

    public void GetLongBowSkill3()
    {
        GetSkill(8);
    }
}
