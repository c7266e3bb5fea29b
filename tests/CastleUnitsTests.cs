/*
 * Tests the castle's bought units: bows, two kinds of wizard and a musket. It covers their prices
 * and caps, the shots that kill monsters, upgrades paid in honor and diamonds, their return after
 * Restart, and reincarnation's reset and payback. It also covers the potion, air-monster attacks
 * and floating damage numbers. WaitFor steps the engine until a component of the wanted type
 * appears, which lets the tests catch short-lived objects. BuyAllUnits switches to defence mode
 * and buys one of each unit; the tests expect exactly 11100 gold to be spent, leaving 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Castle units, their upgrades, the potion, air monsters' shots, damage numbers.</summary>
public class CastleUnitsTests : SceneTest
{
    static readonly string[] Units = { "CastleBowUpgrade", "CastleWizardTUpgrade", "CastleWizardFUpgrade", "CastleMusketUpgrade" };

    /// <summary>Plays until an active T (of that name, if given) shows.</summary>
    static T WaitFor<T>(float seconds, string name = null) where T : Component
    {
        // The check runs before each step, so an object already present is returned at once; after
        // the given seconds' worth of steps the method returns null.
        for (int i = 0; i < seconds / Engine.StepSeconds; i++, Engine.Step())
        {
            T found = Object.FindObjectsOfType<T>().FirstOrDefault(t => name == null || t.name == name);
            if (found != null)
                return found;
        }
        return null;
    }

    void BuyAllUnits()
    {
        PlayerController.instance.SetGoldText(11100);
        Run("StateMode.DefenceMode", "CreateSoldierManager.CreateNormalBow", "CreateSoldierManager.CreateWizardT", "CreateSoldierManager.CreateWizardF", "CreateSoldierManager.CreateMusket");
    }

    [Fact]
    public void BowsAreBoughtOneByOneAtRisingPricesSixAtMost()
    {
        StartBattle();
        PlayerController player = PlayerController.instance;
        player.SetGoldText(18199);
        // The first five bows cost 100, 300, 800, 2000 and 5000, 8200 in all, leaving 18199 − 8200
        // = 9999.
        foreach (int price in new[] { 100, 300, 800, 2000, 5000 })
        {
            int gold = player.gold;
            Run("CreateSoldierManager.CreateNormalBow");
            Assert.Equal(gold - price, player.gold);
        }
        // The sixth bow costs 10000, one more than the gold held, so this buy changes nothing.
        Run("CreateSoldierManager.CreateNormalBow");
        Assert.Equal(9999, player.gold);
        Assert.Equal("5/6", Text("bowNum_Text"));
        Assert.Equal("10000", Text("bowGold_Text"));

        player.SetGoldText(1);
        // With 1 gold, these two buys end with the count at 6/6 and gold at 0, and the last one is
        // refused at the cap.
        Run("CreateSoldierManager.CreateNormalBow", "CreateSoldierManager.CreateNormalBow");

        Assert.Equal("0", Text("GoldText"));
        Assert.Equal("6/6", Text("bowNum_Text"));
        Assert.Equal("더 이상 생성할 수 없습니다.", Text("infoText"));
        // Each of the six bows stands at its own position.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("CastleBow").Select(b => b.transform.position).Distinct().Count());
    }

    [Fact]
    public void EachUnitShootsMonstersInItsRangeTillTheyDie()
    {
        StartBattle();
        BuyAllUnits();
        Assert.Equal("0", Text("GoldText"));
        var targets = new Dictionary<string, EnemyController>();
        // For up to 200 × 0.1 s, records the first target of each projectile kind by its clone
        // name, until all four kinds have fired.
        for (int i = 0; i < 200 && targets.Count < 4; i++)
        {
            Run("wait 0.1");
            foreach (ArrowController a in Object.FindObjectsOfType<ArrowController>())
                targets.TryAdd(a.name, a.enemyTarget);
            foreach (SkillFireBallController f in Object.FindObjectsOfType<SkillFireBallController>())
                targets.TryAdd(f.name, f.enemyTarget);
            foreach (SkillLightningController l in Object.FindObjectsOfType<SkillLightningController>().Where(l => l.enemyTarget != null))
                targets.TryAdd(l.name, l.enemyTarget);
        }
        // Extra time for the last shots to land before checking that every recorded target died
        // left of x = 0.
        Run("wait 1.5");

        Assert.Equal(new[] { "Arrow(Clone)", "FireBall(Clone)", "Lightning(Clone)", "MusketShot(Clone)" }, targets.Keys.OrderBy(k => k));
        Assert.All(targets.Values, t => Assert.True(t.isDead && t.transform.position.x < 0f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BoughtUnitsComeBackOnResume()
    {
        StartBattle();
        BuyAllUnits();
        PlayerController.instance.SetGoldText(300);
        // A second bow costs 300, the gold just given.
        Run("CreateSoldierManager.CreateNormalBow");

        Restart();
        Run("MenuController.PressStart", "wait 0.1");

        // On resume both bows come back, the next bow is priced 800 and the musket is back at 1/1.
        Assert.Equal("2/6", Text("bowNum_Text"));
        Assert.Equal("800", Text("bowGold_Text"));
        Assert.Equal("1/1", Text("castleMusket_Num_Text"));
        foreach (string tag in new[] { "CastleBow", "CastleWizardT", "CastleWizardF", "CastleMusket" })
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag(tag));

        PlayerController.instance.SetGoldText(800);
        Run("CreateSoldierManager.CreateNormalBow");
        // The third bow gets a new position, not one already taken by the restored two.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("CastleBow").Select(b => b.transform.position).Distinct().Count());
    }

    [Fact]
    public void UpgradesChangeLiveUnitsAreSavedPaidBackAndResetAtReincarnation()
    {
        StartBattle();
        BuyAllUnits();
        PlayerController player = PlayerController.instance;
        // Gold is 0 after the purchases, so this round changes nothing: the musket attack level
        // stays at 1.
        foreach (string unit in Units)
            Run(unit + ".Atk_Inc_Btn", unit + ".Range_Inc_Btn");
        Assert.Equal("1", Text("musket_Attack_LV_Text"));

        // 40 honor and 48 diamonds pay for exactly the second round, leaving none of either.
        player.SetHonorText(40);
        player.SetDiamondText(48);
        foreach (string unit in Units)
            Run(unit + ".Atk_Inc_Btn", unit + ".Range_Inc_Btn");

        Assert.Equal(0, player.honor + player.diamond);
        // After the upgrades, bow and musket deal 8, the wizards 12 and 20, and the musket attacks
        // at speed 1.1; reincarnation brings the damages back to 4, 4, 6 and 10.
        Assert.Equal(8, Object.FindObjectOfType<CastleBowController>().damage);
        Assert.Equal(8, Object.FindObjectOfType<CastleMusketController>().damage);
        Assert.Equal(new[] { 12, 20 }, Object.FindObjectsOfType<CastleWizardController>().Select(w => w.damage).OrderBy(d => d));
        Assert.Equal(1.1f, Object.FindObjectOfType<CastleMusketController>().attackSpeed, 3);

        Restart();
        Run("MenuController.PressStart", "wait 0.1", "MenuController.Menu_H_Open");
        Assert.Equal(new[] { 12, 20 }, Object.FindObjectsOfType<CastleWizardController>().Select(w => w.damage).OrderBy(d => d));
        // The reincarnation menu offers 35 as payback, and the honor held after reincarnation is
        // exactly that.
        Assert.Equal("35", Text("payback"));

        Run("MenuController.ReincarnationBtn");
        Assert.Equal((4, 4), (Object.FindObjectOfType<CastleBowController>().damage, Object.FindObjectOfType<CastleMusketController>().damage));
        Assert.Equal(new[] { 6, 10 }, Object.FindObjectsOfType<CastleWizardController>().Select(w => w.damage).OrderBy(d => d));
        Restart();

        Assert.Equal(35, PlayerController.instance.honor);
        foreach (string level in new[] { "bowAttack_LV_Text", "wizard_t_Attack_LV_Text", "wizard_f_Attack_LV_Text", "musket_Attack_LV_Text" })
            Assert.Equal("1", Text(level));
        // Attack levels reset to 1, while the musket's speed level stays at 2.
        Assert.Equal("2", Text("musket_Spd_LV_Text"));
    }

    [Fact]
    public void PotionHealsCastleAndHeroOverTimeThenWaitsOutItsCooldown()
    {
        StartBattle();
        PlayerController castle = PlayerController.instance;
        SwordController hero = MySoldierManager.instance.swordController;
        Run("wait 0.1");
        castle.TakeDamage(80);
        // The hero's HP is lowered directly, without going through its damage handling.
        hero.currentHp -= 80;

        Run("ItemCoolTimeController.PlayerHP_Btn", "wait 0.1");
        // The heal effect is placed 0.3 above the hero.
        Assert.True((hero.transform.position + new Vector3(0f, 0.3f, 0f) - Object.FindObjectOfType<HealController>().transform.position).magnitude < 0.1f);
        Run("wait 5", "ItemCoolTimeController.PlayerHP_Btn");

        // The castle ends at 120 and the hero at maxHp − 45, so the hero regained 35 of the 80
        // lost; the heal object is gone and a second press is refused.
        Assert.Equal(120, castle.currentHp);
        Assert.Equal(hero.maxHp - 45, hero.currentHp);
        Assert.Null(Object.FindObjectOfType<HealController>());
        Assert.Equal("아직 준비 되지 않았습니다.", Text("infoText"));

        // Once the cooldown has run out the potion works again, its first heal adding 7 at once.
        Run("wait 15.5");
        int hp = castle.currentHp;
        Run("ItemCoolTimeController.PlayerHP_Btn");
        Assert.Equal(hp + 7, castle.currentHp);
    }

    [Fact]
    public void AirMonstersFeathersAndTornadoesHurtTheCastle()
    {
        StartBattle();
        // Saving and reloading makes the run resume at wave 51.
        GameSystem.instance.currentWave = 51;
        GameSystem.instance.Save();
        Restart();
        Run("MenuController.PressStart");
        PlayerController castle = PlayerController.instance;
        // Enough HP for the castle to outlast the attacks being watched.
        castle.maxHp = castle.currentHp = 5000;

        FeatherAttack feather = WaitFor<FeatherAttack>(20f);
        int hp = castle.currentHp;
        Run("wait 0.5");
        // Within half a second the feather has hit at least once, and the castle's first
        // damage-number child shows that damage in red.
        Assert.True(castle.currentHp <= hp - feather.damage);
        Text number = castle.GetComponentInChildren<Text>();
        Assert.Equal((feather.damage.ToString(), Color.red), (number.text, number.color));

        SkillTornadoController tornado = WaitFor<SkillTornadoController>(10f);
        hp = castle.currentHp;
        // A single step under a tornado already costs at least its damage.
        Engine.Step();
        Assert.True(castle.currentHp <= hp - tornado.damage);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageNumbersFloatOverWhatWasHitThenGo()
    {
        StartBattle();
        PlayerController.instance.SetGoldText(3000);
        Run("StateMode.DefenceMode", "CreateSoldierManager.CreateWizardT");
        // The damage number checked below belongs to this lightning's target.
        EnemyController monster = WaitFor<SkillLightningController>(20f, "Lightning(Clone)").enemyTarget;

        Text number = monster.GetComponentInChildren<Text>();
        Assert.NotNull(number.font);
        Assert.Equal(RenderMode.WorldSpace, number.GetComponentInParent<Canvas>().renderMode);
        float y = number.transform.position.y;
        Run("wait 0.5");
        // The number shows the wizard's damage of 6 and rises while it lives.
        Assert.Equal("6", number.text);
        Assert.True(number.transform.position.y > y);
        Run("wait 0.6");
        // Compared with == rather than Assert.Null, since a destroyed UnityEngine.Object compares
        // equal to null while the C# reference still exists.
        Assert.True(number == null);
    }
}
