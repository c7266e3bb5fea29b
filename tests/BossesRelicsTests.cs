/*
 * Brings the enemy castle down by hand, then follows what its falls give: gold or a key, chosen by
 * wave; keys that summon a lion or gorilla boss; and the relic or skill a beaten boss drops. Keys
 * reads the six key counters from their texts in this order: lion easy, normal, hard, then gorilla
 * easy, normal, hard. So indexes 0 and 3 are the easy keys and 2 and 5 the hard ones. FallUntil
 * and FightBoss advance time until a condition holds or a cap is reached. AssertRelicBonuses
 * recomputes the bonuses from relic levels and is run again after each reload and reincarnation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Keys from the enemy castle's fall, the bosses they summon, the relics and skills bosses drop, reincarnation.</summary>
public class BossesRelicsTests : SceneTest
{
    /// <summary>
    /// Looked up by name on every use, so it finds the castle object that exists after a restart.
    /// </summary>
    static EnemyController Castle => GameObject.Find("EnemyCastle").GetComponent<EnemyController>();

    /// <summary>
    /// Null once no boss-type enemy remains, which is how FightBoss detects the end of the fight.
    /// </summary>
    static EnemyController Boss => UnityEngine.Object.FindObjectsOfType<EnemyController>().FirstOrDefault(e => e.bossType);

    static HeroController Hero => MySoldierManager.instance.mySoldier.GetComponent<HeroController>();

    static string[] Keys => new[] { "lion", "gorilla" }.SelectMany(k => new[] { "Easy", "Normal", "Hard" }.Select(d => Text(k + "Key_" + d + "_Num_Text"))).ToArray();

    /// <summary>Brings the enemy castle down (as the hero's strikes do) until done says so.</summary>
    void FallUntil(Func<bool> done, Action each = null)
    {
        // At most 60 falls; each TakeDamage removes exactly the castle's remaining HP, and the
        // one-second wait lets the next wave begin.
        for (int i = 0; i < 60 && !done(); i++)
        {
            Castle.TakeDamage(Castle.currentHp);
            Run("wait 1");
            each?.Invoke();
        }
    }

    [Fact]
    public void TheCastlesFallDropsGoldOrAKeyByWaveAndKeysAreSaved()
    {
        StartBattle();
        Run("KeyManager.CreateEasyLion");
        // With no keys the summon is refused with a message.
        Assert.Equal("열쇠가 없습니다.", Text("infoText"));

        var drops = new HashSet<string>();
        // Collects each fall's dropped item name until any key counter leaves 0.
        FallUntil(() => Keys.Any(k => k != "0"), () => drops.Add(Text("itemNameText")));
        // Early waves may drop only the clear drop or an easy key, and the clear drop must have
        // appeared at least once.
        Assert.Subset(new[] { "클리어!", "사자의 열쇠(쉬움)", "고릴라의 열쇠(쉬움)" }.ToHashSet(), drops);
        Assert.Contains("클리어!", drops);
        Assert.True(PlayerController.instance.gold > 0);
        string[] keys = Keys;
        // The loop stops at the first key, so exactly one counter reads 1, and the last item name
        // is that key.
        Assert.Equal(1, keys.Count(k => k == "1"));
        Assert.Equal(5, keys.Count(k => k == "0"));
        Assert.Equal(keys[0] == "1" ? "사자의 열쇠(쉬움)" : "고릴라의 열쇠(쉬움)", Text("itemNameText"));

        Restart();
        // Key counts are saved and read back on Restart.
        Assert.Equal(keys, Keys);

        // From wave 151 on the keys are hard.
        Run("MenuController.PressStart");
        GameSystem.instance.currentWave = 151;
        // At wave 151, ten key drops leave the easy totals unchanged and raise only the hard
        // counters, by ten together.
        Run(Enumerable.Repeat("ItemDrop.KeyDrop", 10).ToArray());
        int[] counts = Keys.Select(int.Parse).ToArray();
        Assert.Equal(keys.Select(int.Parse).Sum(), counts[0] + counts[3]);
        Assert.Equal(10, counts[2] + counts[5]);
        // Taking away the hard counters, the normal counters together stayed at 0.
        Assert.Equal(10, counts[1] + counts[4] + counts[2] + counts[5]);
    }

    /// <summary>Waits for the boss's end; returns the least HP the hero had meanwhile.</summary>
    int FightBoss()
    {
        // Steps one engine tick at a time, at most 3000 ticks, tracking the hero's lowest HP; the
        // final second lets the drop be shown.
        int least = Hero.currentHp;
        for (int i = 0; i < 3000 && Boss != null; i++)
        {
            Engine.Step();
            least = Math.Min(least, Hero.currentHp);
        }
        Run("wait 1");
        return least;
    }

    [Fact]
    public void BossesComeWithAKeyFightWithTheirSkillsAndDropARelicOrASkill()
    {
        StartBattle();
        // Keeps felling the castle until both easy keys are held.
        FallUntil(() => Keys[0] != "0" && Keys[3] != "0");
        PlayerController.instance.SetGoldText(6500000);
        Run("Slot.SelectSoldier");
        // Gold for hundreds of attack, HP and attack-speed upgrades, so the hero can outlast both
        // bosses.
        Run(Enumerable.Repeat("UpgradeSystem.AtkInc_LV_UP", 300).Concat(Enumerable.Repeat("UpgradeSystem.MaxHpInc_LV_UP", 150))
            .Concat(Enumerable.Repeat("UpgradeSystem.AtkSpdInc_LV_UP", 50)).ToArray());
        int lionKeys = int.Parse(Keys[0]), gorillaKeys = int.Parse(Keys[3]);

        // Only the first summon goes through: the lion request is refused while the gorilla boss
        // is up, so only one gorilla key is spent.
        Run("KeyManager.CreateEasyGorilla", "KeyManager.CreateEasyLion", "wait 0.1");
        Assert.Equal("현재 보스가 소환된 상태입니다.", Text("infoText"));
        Assert.Equal(new[] { lionKeys + "", gorillaKeys - 1 + "" }, new[] { Keys[0], Keys[3] });
        Assert.Equal("Gorilla Easy", Text("stageText") + " " + Text("waveText"));
        float x = Boss.transform.position.x;
        Run("wait 1");
        // The boss walks left by moveSpeed each second.
        Assert.Equal(x - Boss.moveSpeed, Boss.transform.position.x, 3);
        Run("wait 2"); // the wave's fallen enemies fade out
        // Once the wave's fallen enemies are gone, only the castle and the boss remain, and the
        // castle's HP bar stays hidden during the boss.
        Assert.Equal(new[] { Castle, Boss }, UnityEngine.Object.FindObjectsOfType<EnemyController>());
        Assert.False(Castle.hpSlider.gameObject.activeSelf);

        // The hero takes damage, so the boss did attack; the win drops exactly one relic, shown by
        // name and as LV.1 on its t_ text, which is numbered from 1.
        Assert.True(FightBoss() < Hero.maxHp);
        TreasureManager relics = TreasureManager.instance;
        Treasure relic = relics.treasureList.Single(t => t.lv > 0);
        Assert.Equal(relic.name, Text("itemNameText"));
        Assert.Equal("LV.1", Text("t_" + (relics.treasureList.IndexOf(relic) + 1) + "_Text"));
        // Winning ends boss mode and shows the castle bar again.
        Assert.False(GameSystem.instance.isBoss);
        Assert.True(Castle.hpSlider.gameObject.activeSelf);

        Run("KeyManager.CreateEasyLion");
        Assert.Equal("Lion", Text("stageText"));
        Assert.True(FightBoss() < Hero.maxHp);
        // The lion boss drops a first skill of one of the three classes; one skill is left at
        // LV.0.
        Assert.Matches("^(기사|랜서|롱보우) 1번 스킬$", Text("itemNameText"));
        Assert.Single(SkillManager.instance.skills, s => s.skill_LV_Text.text == "LV.0");
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Recomputes each relic-driven figure from the level array and compares it with the live hero,
    /// player and castle.
    /// </summary>
    void AssertRelicBonuses(int[] lv)
    {
        int damage = Hero.defaultDamage + Hero.atkInc;
        // Damage gains 20% for each level of the first ten relics, minus 10% for each level of
        // index 7, rounded by Convert.ToInt32: with base 12, a level sum of 5 and lv[7] = 1, the
        // bonus is 90% of 12 = 10.8, rounded to 11, for 23 in total.
        Assert.Equal(damage + Convert.ToInt32((20 * lv.Take(10).Sum() - 10 * lv[7]) / 100.0 * damage), Hero.damage);
        Assert.Equal(2 * lv[21], Hero.t_shootedDamage);
        Assert.Equal(2 * lv[16], Hero.hpAbsorption);
        Assert.Equal(10 + lv[14], Hero.knockBackPer);
        Assert.Equal(10 * lv[10], PlayerController.instance.addGold);
        // Index 22 moves 2 points per level from the castle's gold chance to its key chance, so
        // the two always sum to 100.
        Assert.Equal((20 + 2 * lv[22], 80 - 2 * lv[22]), (Castle.keyPer, Castle.goldPer));
    }

    [Fact]
    public void RelicDropsRaiseTheirLevelsUpToTheirMaxAndTheHerosStatsAndComeBack()
    {
        StartBattle();
        // Each of these 106 drops raises exactly one relic by one level, so the levels sum to 106,
        // none is past its max, and at least one has reached it.
        Run(Enumerable.Repeat("ItemDrop.DropItem_RelicNormal", 100).Concat(Enumerable.Repeat("ItemDrop.DropItem_RelicRare", 6)).ToArray());

        var relics = TreasureManager.instance.treasureList;
        int[] lv = relics.Select(t => t.lv).ToArray();
        Assert.Equal(106, lv.Sum());
        Assert.All(relics, t => Assert.InRange(t.lv, 0, t.maxLv));
        Assert.Contains(relics, t => t.lv == t.maxLv);
        // An owned relic's image is white and an unowned one's is black.
        Assert.All(relics, t => Assert.Equal(t.lv > 0 ? Color.white : Color.black, t.image.color));
        AssertRelicBonuses(lv);

        Restart();
        Run("MenuController.PressStart");
        // After a reload the levels, their texts and every bonus come back.
        Assert.Equal(lv, TreasureManager.instance.treasureList.Select(t => t.lv));
        Assert.Equal("LV." + lv[16], Text("t_17_Text"));
        AssertRelicBonuses(lv);

        // A new run after reincarnation keeps them (and saves onto them); a new hero of the old one's kind has them at once.
        string kind = Hero.name;
        UnityEngine.Random.InitState(3); // the draw then gives the old hero's kind
        Run("MenuController.ReincarnationBtn", "CreateSoldierManager.CreateSoldierBtn", "MenuController.GameStart");
        // The seeded draw gives the old kind of hero, which gets the relic bonuses with no new
        // drop.
        Assert.Equal(kind, Hero.name);
        AssertRelicBonuses(lv);
        Restart();
        Assert.Equal(lv, TreasureManager.instance.treasureList.Select(t => t.lv));

        // Once every relic of a grade is at its max, its drop gives nothing.
        Run("MenuController.PressStart");
        relics = TreasureManager.instance.treasureList;
        // With every relic forced to its max, the three grade drops leave all levels unchanged.
        relics.ForEach(t => t.lv = t.maxLv);
        Run("ItemDrop.DropItem_RelicNormal", "ItemDrop.DropItem_RelicRare", "ItemDrop.DropItem_RelicUnique");
        Assert.All(relics, t => Assert.Equal(t.maxLv, t.lv));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReincarnationPaysHonorByWaveRatingAndPaybackAndResetsTheRunTheAdOnePaysDouble()
    {
        StartBattle();
        // At wave 10, air skill monsters spawn every 4 to 6 seconds.
        FallUntil(() => GameSystem.instance.currentWave == 10);
        Assert.Equal((4f, 6f), (MonsterRespawn.instance.skillAirMinCreateTime, MonsterRespawn.instance.skillAirMaxCreateTime));
        Run("Slot.SelectSoldier", "UpgradeSystem.AtkInc_LV_UP", "MenuController.Menu_H_Open");
        // One attack upgrade takes the hero to level 2 with a Normal rating; the menu then offers
        // 110 base, 110 bonus and a payback.
        Assert.Equal(("Normal", 2), (PlayerController.instance.ratings, UpgradeSystem.instance.atkInc_LV));
        Assert.Equal(new[] { "110", "110" }, new[] { Text("defaultReward"), Text("bonusReward") });
        int payback = int.Parse(Text("payback"));
        // The total is 110 + 110 + payback.
        Assert.Equal(220 + payback + "", Text("totalReward"));

        Run("MenuController.ReincarnationBtn");
        Assert.Equal(220 + payback + "", Text("HonorText"));
        Assert.Equal("0", Text("GoldText"));
        // Reincarnation pays the total as honor, clears gold, returns to wave 1 with upgrades
        // reset and removes the hero.
        Assert.Equal((1, 1), (GameSystem.instance.currentWave, UpgradeSystem.instance.atkInc_LV));
        Assert.Null(MySoldierManager.instance.mySoldier);

        Restart();
        Assert.Equal(220 + payback + "", Text("HonorText"));
        StartBattle();
        FallUntil(() => GameSystem.instance.currentWave == 10);
        Run("RewardUnityAds.ShowRewardedAd 1");
        // The ad reincarnation doubles base and bonus (2 × 220 = 440) but adds the payback only
        // once, on top of the honor already held.
        Assert.Equal(220 + payback + 440 + payback + "", Text("HonorText"));
        Assert.Equal(1, GameSystem.instance.currentWave);
        Assert.Empty(Engine.Errors);
    }
}
