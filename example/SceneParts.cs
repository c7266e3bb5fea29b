// The scene's other parts: the skill window, the quest window, the pool of shots.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    /// <summary>
    /// Nine skills, three per class, in the same class order as HeroNames.
    /// </summary>
    static readonly string[] SkillNames =
    {
        "OneSwordSkill1", "OneSwordSkill2", "OneSwordSkill3", "LancerSkill1", "LancerSkill2", "LancerSkill3",
        "LongBowSkill1", "LongBowSkill2", "LongBowSkill3"
    };

    static void BuildParts(Transform canvas)
    {
        // Needs a Menu object with a MenuController already in the scene. Its menu_s object holds
        // the skill window and its menu_a object holds the quest text.
        MenuController menu = GameObject.Find("Menu").GetComponent<MenuController>();
        GameObject window = Obj("SkillWindow", menu.menu_s.transform);
        GameObject info = Obj("SkillInfoWindow", window.transform);
        Image infoImage = Add<Image>(Obj("windowImage", info.transform));
        Text[] infoTexts = new[] { "windowTitleText", "windowNameText", "windowInfoText", "windowLvText" }.Select(n => Label(n, info.transform)).ToArray();
        info.SetActive(false);
        SkillManager skills = Add<SkillManager>(window);
        skills.skills = SkillNames.Select((n, i) =>
        {
            Skill s = Add<Skill>(Obj(n, window.transform));
            // i/3 picks the class word and i%3+1 the skill number. For example, i = 4 gives the
            // lancer's skill 2, with an info multiplier of i%3+2 = 3 plus LV.
            s.title = new[] { "기사", "랜서", "롱보우" }[i / 3] + " " + (i % 3 + 1) + "번 스킬";
            s.name = n;
            s.info = "스킬 데미지: 공격력 x (" + (i % 3 + 2) + " + LV)";
            s.skill_image = Add<Image>(Obj("skill_image", s.transform));
            s.skill_image.sprite = new Sprite { name = n };
            s.skill_LV_Text = Label(n + "_LV_Text", s.transform);
            // All nine skills share the one info window, its image and its four texts.
            s.infoWindow = info;
            s.windowImage = infoImage;
            s.windowTitleText = infoTexts[0];
            s.windowNameText = infoTexts[1];
            s.windowInfoText = infoTexts[2];
            s.windowLvText = infoTexts[3];
            return s;
        }).ToArray();
        // Fill gives each of the three equip slots its placeholder fields, including highLighted,
        // which is then switched off.
        skills.skillEquips = Enumerable.Range(1, 3).Select(i => Fill(Add<SkillEquip>(Obj("SkillEquip" + i, window.transform)))).ToArray();
        foreach (SkillEquip equip in skills.skillEquips)
            equip.highLighted.SetActive(false);

        AchievementsManager quests = Add<AchievementsManager>(Obj("AchievementsManager", canvas));
        quests.questText = Label("questText", menu.menu_a.transform);

        BuildPool();
    }
}
