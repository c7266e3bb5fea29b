/*
 * Drives the hero shop through typed commands on a freshly built scene. The tests cover buying
 * hero kinds with diamonds and honor, refusals when funds fall one short, and picking a hero that
 * replaces the shown one. They also cover the diamond bird's flight and reward, and the day-night
 * tint that a castle bow and the hero share. The two window properties read the info and select
 * windows of the first SoldierListSlot found. The first test uses Restart to show that purchases
 * come back from the save folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The hero shop and pick, the diamond bird, day and night.</summary>
public class ShopTests : SceneTest
{
    static GameObject BuyWindow => Object.FindObjectOfType<SoldierListSlot>().infoWindow;
    static GameObject PickWindow => Object.FindObjectOfType<SoldierListSlot>().selectWindow;

    [Fact]
    public void BuyingWithDiamondsAndHonorOwnsTheKindsAfterARestart()
    {
        Run("MenuController.PressStart");
        PlayerController.instance.SetDiamondText(300);
        PlayerController.instance.SetHonorText(500);

        // Buying these two kinds takes the 300 diamonds and 500 honor set above down to 0 and 0.
        Run("SoldierListSlot[LancerExpert].InfoWindowOpen", "BuySoldier.BuyBtn", "SoldierListSlot[LongBowMaster].InfoWindowOpen", "BuySoldier.BuyBtn");
        Assert.Equal("0", Text("DiamondText"));
        Assert.Equal("0", Text("HonorText"));
        // A successful buy leaves the buy window closed.
        Assert.False(BuyWindow.activeSelf);
        // Opening an owned kind's slot now shows the pick window instead of the buy window.
        Run("SoldierListSlot[LongBowMaster].InfoWindowOpen");
        Assert.True(PickWindow.activeSelf);

        // Restart rebuilds the scene on the same save folder, so ownership can only come from what
        // was saved.
        Restart();
        Run("MenuController.PressStart");
        CreateSoldierManager create = CreateSoldierManager.instance;
        Assert.True(create.lancer_E.GetComponent<LancerController>().hasCheck);
        Assert.True(create.longBow_M.GetComponent<LongBowController>().hasCheck);
        // A kind that was not bought stays unowned, so the flags are not simply all set.
        Assert.False(create.lancer_M.GetComponent<LancerController>().hasCheck);

        Run("SoldierListSlot[LancerExpert].InfoWindowOpen");
        Assert.True(PickWindow.activeSelf);
        Assert.False(BuyWindow.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TooFewDiamondsOrTooLittleHonorSaysSoAndBuysNothing()
    {
        Run("MenuController.PressStart");
        // Each balance is one below the amounts the first test spent, and each buy below is
        // refused with its own text.
        PlayerController.instance.SetDiamondText(299);
        PlayerController.instance.SetHonorText(499);

        Run("SoldierListSlot[OneSwordExpert].InfoWindowOpen", "BuySoldier.BuyBtn");
        Assert.Equal("다이아몬드가 부족합니다.", Text("infoText"));
        Run("SoldierListSlot[OneSwordMaster].InfoWindowOpen", "BuySoldier.BuyBtn");
        Assert.Equal("명예가 부족합니다.", Text("infoText"));

        // Refused buys leave both balances unchanged and the buy window open until CloseBtn.
        Assert.Equal("299", Text("DiamondText"));
        Assert.Equal("499", Text("HonorText"));
        Assert.True(BuyWindow.activeSelf);
        Run("BuySoldier.CloseBtn");
        Assert.False(BuyWindow.activeSelf);
        Assert.False(CreateSoldierManager.instance.oneSword_E_hasCheck || CreateSoldierManager.instance.oneSword_M_hasCheck);
        // No CharacterList.xml appears, so a refused buy writes nothing to the save folder.
        Assert.False(File.Exists(Path.Combine(saveDir, "CharacterList.xml")));
    }

    [Fact]
    public void PickedHeroReplacesTheShownOneAndEntersAtGameStart()
    {
        Run("MenuController.PressStart", "SoldierListSlot[LancerNormal].InfoWindowOpen", "SelectCreateSoldier.SelectBtn",
            "SoldierListSlot[LongBowNormal].InfoWindowOpen", "SelectCreateSoldier.SelectBtn", "wait 0.1");
        // Only one hero exists and it is a LongBow, so the second pick replaced the first rather
        // than adding to it.
        Assert.Equal("초급롱보우", Text("StatInfo_Text"));
        Assert.False(PickWindow.activeSelf);
        Assert.Equal(1, MySoldierManager.instance.currentSoldierNum);
        Assert.Single(Object.FindObjectsOfType<LongBowController>());
        Assert.Empty(Object.FindObjectsOfType<LancerController>());

        // GameStart keeps the picked hero: the clone name and the single LongBow show that no
        // other hero was drawn.
        Run("MenuController.GameStart", "wait 0.1");
        Assert.True(GameSystem.instance.isStart);
        Assert.Equal("LongBowNormal(Clone)", MySoldierManager.instance.mySoldier.name);
        Assert.Single(Object.FindObjectsOfType<LongBowController>());
        Assert.Empty(Object.FindObjectsOfType<LancerController>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DiamondBirdFliesAndItsAdGivesFiveDiamonds()
    {
        StartBattle();
        Transform bird = DiaBirdController.instance.transform;
        Run("wait 2");
        // After two seconds the bird's x must lie within 0.1 of -8.
        Assert.InRange(bird.position.x, -8.1f, -7.9f);

        Run("DiaBirdController.DiaBirdBtn");
        Assert.Equal("5", Text("DiamondText"));
        Assert.Equal("다이아 5개 획득!", Text("itemInfoText"));
        // Pressing the bird credits 5 diamonds to a new save and puts the bird back at x -11.96
        // exactly.
        Assert.Equal(-11.96f, bird.position.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NightFallsAndLiftsAndTheCastleBowsTintFollows()
    {
        StartBattle();
        PlayerController.instance.SetGoldText(100);
        // The 100 gold pays for the normal castle bow, and 15 seconds of waiting bring the first
        // night.
        Run("CreateSoldierManager.CreateNormalBow", "wait 15");
        DayNightCycle2D cycle = GameObject.FindGameObjectWithTag("DayNightSystem").GetComponent<DayNightCycle2D>();
        CastleBowController bow = Object.FindObjectOfType<CastleBowController>();
        Assert.False(cycle.day);
        // At night the bow's blue channel sits halfway between white and its day color, within
        // 0.02.
        Assert.Equal(Color.Lerp(Color.white, bow.dayColor, 0.5f).b, bow.soldier.color.b, 0.02);
        SpriteRenderer hero = MySoldierManager.instance.mySoldier.GetComponent<SpriteRenderer>();
        Assert.Equal(bow.soldier.color.b, hero.color.b, 0.02);

        // The hero falls and comes back; its tint goes on with the bow's.
        PlayerController.instance.SetDiamondText(5);
        // SendMessage calls TakeDamage by name on the hero's components with 1000 damage.
        hero.SendMessage("TakeDamage", 1000);
        Run("CreateSoldierManager.Resurrection_Btn", "wait 15.5");
        // At 30.5 seconds in all (15 + 15.5) it is day again, and both the bow and the revived
        // hero carry the day color's red.
        Assert.True(cycle.day);
        Assert.Equal(bow.dayColor.r, bow.soldier.color.r, 0.02);
        Assert.Equal(bow.soldier.color.r, hero.color.r, 0.02);

        Run("wait 30");
        Assert.False(cycle.day);
        // Thirty more seconds, 60.5 in all, bring night again with the bow's red at the full 1.
        Assert.Equal(1f, bow.soldier.color.r, 0.02);
    }
}
