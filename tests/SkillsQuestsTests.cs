/*
 * Plays the scene to check skills and quests. Skill drops raise levels shown in texts that survive
 * a restart, and an equipped skill prints its damage as floating text in battle. A sword skill's
 * collider knocks a monster back and hits the castle, quest counters are saved across a restart,
 * and reincarnation pays the honor the menu showed. Hero maps a kind index of 0, 1 or 2 to the
 * sword, lancer or longbow controller on the current hero. It returns that controller as dynamic,
 * so damage and skillDamage are looked up at run time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Skills: lion boss drops, the skill window, equips in battle. Quests: counters, clears, honor payback.</summary>
public class SkillsQuestsTests : SceneTest
{
    [Fact]
    public void SkillDropIsShownSavedAndBackOnResume()
    {
        StartBattle();
        // Going by the texts checked below, one drop shows LV.0 and two drops show LV.1, while an
        // undropped skill's text stays empty.
        Run("ItemDrop.DropItem_Skill1 0", "ItemDrop.DropItem_Skill1 0", "ItemDrop.DropItem_Skill3 2");

        // The second pass runs the same checks after Restart and PressStart, which proves the
        // drops were saved.
        for (int pass = 0; pass < 2; pass++)
        {
            Assert.Equal("LV.1", Text("OneSwordSkill1_LV_Text"));
            Assert.Equal("LV.0", Text("LongBowSkill3_LV_Text"));
            Assert.Equal("", Text("OneSwordSkill2_LV_Text"));
            Skill[] skills = SkillManager.instance.skills;
            // An owned skill's image is white and an unowned one is not.
            Assert.Equal(Color.white, skills[0].skill_image.color);
            Assert.NotEqual(Color.white, skills[1].skill_image.color);
            Run("Skill[OneSwordSkill1].Open");
            Assert.Equal("기사 1번 스킬", Text("windowTitleText"));
            Assert.Equal("스킬 데미지: 공격력 x (2 + LV)", Text("windowInfoText"));
            Assert.Equal("LV.1", Text("windowLvText"));
            Restart();
            Run("MenuController.PressStart");
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EquippedSkillStrikesEnemiesAndReincarnationTakesItOff()
    {
        StartBattle();
        // The layer minus 10 gives the kind index of 0 to 2 that Hero and the name table below
        // use.
        int kind = PlayerController.instance.player.layer - 10;
        // Only skill 2 is dropped, so equipping slot 1 is refused with the not-owned text and slot
        // 2 becomes equipped.
        Run("ItemDrop.DropItem_Skill2 " + kind, "SkillManager.EquipSkill 1", "SkillManager.EquipSkill 2");
        Assert.Equal("보유하지 않은 스킬입니다", Text("infoText"));
        Assert.True(SkillManager.instance.equipCheck2);
        Assert.True(SkillManager.instance.skillEquips[1].highLighted.activeSelf);
        Assert.Equal("LV.0", SkillManager.instance.skillEquips[1].skill_LV_text.text);

        // Waits one second at a time, up to 20 times, until the texts command prints a floating
        // text equal to the hero's current skill damage.
        bool Strikes()
        {
            bool struck = false;
            for (int i = 0; i < 20 && !struck; i++)
                struck = Run("wait 1", "texts").Contains("FloatingText: " + Hero(kind).skillDamage + "\n");
            return struck;
        }
        Assert.True(Strikes());
        // 웨이브가 바뀌어도 (성이 무너져 웨이브가 내려가도) 장착한 스킬로 친다
        PlayerController.instance.TakeDamage(100000);
        Assert.True(Strikes());

        // 공격력 강화와 이어하기 뒤에도 스킬 데미지는 지금 공격력 x (2 + 2번 스킬 + LV 0)
        int damage = Hero(kind).damage;
        // testPaid is on only around the purchase and is switched off again before the restart.
        UnityEngine.Purchasing.UnityPurchasing.testPaid = true;
        Run("InAppPurchaser.BuyProductID gold_1", "Slot.SelectSoldier", "UpgradeSystem.AtkInc_LV_UP");
        UnityEngine.Purchasing.UnityPurchasing.testPaid = false;
        Restart();
        Run("MenuController.PressStart");
        // The attack upgrade bought with the purchased gold must still raise damage after the
        // restart.
        Assert.True(Hero(kind).damage > damage);
        Assert.True(Strikes());
        // With the skill at level 0 the factor comes out to 3, so an attack of 40 gives a skill
        // damage of 120.
        Assert.Equal(3 * Hero(kind).damage, Hero(kind).skillDamage);

        // After reincarnation and a new battle, slot 2 is unequipped and the hero kind's skill 2
        // text is back at LV.0.
        Run("MenuController.ReincarnationBtn");
        Restart();
        StartBattle();
        Assert.False(SkillManager.instance.equipCheck2);
        Assert.False(SkillManager.instance.skillEquips[1].highLighted.activeSelf);
        Assert.Equal("LV.0", Text(new[] { "OneSword", "Lancer", "LongBow" }[kind] + "Skill2_LV_Text"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASkillHitKnocksAMonsterBackForASecondAndStrikesTheCastleOnce()
    {
        // This seed is set after the base constructor's seed of 7, so it is the one StartBattle's
        // draw uses.
        Random.InitState(3); // the draw gives a sword
        StartBattle();
        Run("wait 3");
        SwordController sword = MySoldierManager.instance.mySoldier.GetComponent<SwordController>();
        Collider2D skill = sword.transform.Find("OneSwordSkill1").GetComponent<Collider2D>();
        // The monster is the first enemy found on layer 28, a different object from the enemy
        // castle.
        EnemyController monster = Object.FindObjectsOfType<EnemyController>().First(e => e.gameObject.layer == 28);
        EnemyController castle = GameObject.Find("EnemyCastle").GetComponent<EnemyController>();
        sword.knockBackPer = 100;
        sword.skillDamage = 10;
        // targets is emptied and refilled so it holds only the two enemies under test.
        sword.targets.Clear();
        sword.targets.AddRange(new[] { monster.gameObject, castle.gameObject });

        int hp = castle.currentHp;
        // The trigger is called by message with the skill's collider, and the castle's hp must
        // drop by exactly the skillDamage of 10.
        castle.SendMessage("OnTriggerEnter2D", skill);
        Assert.Equal(hp - 10, castle.currentHp);

        monster.SendMessage("OnTriggerEnter2D", skill);
        // Half a second after the hit the monster is stopped, and by 1.1 seconds it is moving
        // again.
        Run("wait 0.5");
        Assert.False(monster.moveState);
        Run("wait 0.6");
        Assert.True(monster.moveState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AdsKillsPotionsAndRoundsClearQuestsSavedForTheNextStart()
    {
        StartBattle();
        // One rewarded ad and one potion, then up to 60 one-second waits until wave 2 is reached.
        Run("RewardUnityAds.ShowRewardedAd 2", "ItemCoolTimeController.PlayerHP_Btn");
        for (int i = 0; i < 60 && GameSystem.instance.currentWave < 2; i++)
            Run("wait 1");
        Run("MenuController.Menu_A_Open");
        string quests = Text("questText");
        // The trailing space stops Q1 from matching inside Q12 or Q13.
        foreach (string q in new[] { "Q1 ", "Q3 ", "Q8 ", "Q12 " })
            Assert.Contains(q, quests);
        foreach (string q in new[] { "Q2 ", "Q9 ", "Q13 " })
            Assert.DoesNotContain(q, quests);
        int kills = AchievementsManager.instance.killCount;
        Assert.InRange(kills, 10, 49);

        Restart();
        Run("MenuController.Menu_A_Open");
        // After Restart, without PressStart, the quest text and the ad, kill and potion counts all
        // match what was saved.
        Assert.Equal(quests, Text("questText"));
        AchievementsManager a = AchievementsManager.instance;
        Assert.Equal((1, kills, 1), (a.adCount, a.killCount, a.potionCount));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReincarnationPaysTheQuestHonorTheMenuShows()
    {
        StartBattle();
        Run("RewardUnityAds.ShowRewardedAd 2", "ItemCoolTimeController.PlayerHP_Btn", "wait 6", "MenuController.Menu_H_Open");
        Assert.Equal("20", Text("payback"));
        // The commas are removed before parsing, so a total of 1,250 added to 30 honor expects
        // 1280.
        int honor = PlayerController.instance.honor + int.Parse(Text("totalReward").Replace(",", ""));
        Run("MenuController.ReincarnationBtn");
        Assert.Equal(honor, PlayerController.instance.honor);
        Assert.Empty(Engine.Errors);
    }

    static dynamic Hero(int kind)
    {
        // Kind 0, 1 and 2 select SwordController, LancerController and LongBowController, and an
        // index outside that range throws.
        return MySoldierManager.instance.mySoldier.GetComponent(new[] { typeof(SwordController), typeof(LancerController), typeof(LongBowController) }[kind]);
    }
}
