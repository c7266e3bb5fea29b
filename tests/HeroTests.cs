/*
 * Follows one hero from the draw through battle, death and return, upgrades, the info panel,
 * defence and attack modes, the camera, and a resume after Restart. The helpers re-read
 * MySoldierManager.instance.mySoldier on every use, so after a respawn or a reload they see the
 * current hero object. The constructor gives every test the same seed, so the drawn hero and the
 * figures the asserts expect, such as damage 12 and 165 HP, repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hero: drawn, sent into battle, killed and brought back, upgraded, shown, steered and resumed.</summary>
public class HeroTests : SceneTest
{
    static GameObject Hero => MySoldierManager.instance.mySoldier;

    static float HeroX => Hero.transform.position.x;

    static SwordController Sword => Hero.GetComponent<SwordController>();

    string Info => InfoTextController.instance.infoText.text;

    /// <summary>The draws (a sword first) do not hang on what the scene's start drew.</summary>
    public HeroTests()
    {
        Random.InitState(3);
    }

    [Fact]
    public void DrawGivesUpToThreeOwnedHeroesWithTheirStatsAndGameStartNeedsOne()
    {
        Run("MenuController.PressStart", "MenuController.GameStart");
        // Starting with no hero is refused with a message, and the game does not start.
        Assert.Equal("게임을 시작하기 위해서는 1명 이상의 영웅이 필요합니다.", Info);
        Assert.False(GameSystem.instance.isStart);

        // Three draws are allowed, each a Normal hero shown with its grade and stats and placed as
        // a clone; a fourth draw is refused.
        for (int i = 0; i < 3; i++)
        {
            Run("CreateSoldierManager.CreateSoldierBtn");
            GameObject drawn = PlayerController.instance.player;
            Assert.EndsWith("Normal", drawn.name);
            Assert.StartsWith("등급 : Normal\n공격력 : +", Text("stat_Text"));
            Assert.NotEqual("", Text("StatInfo_Text"));
            Assert.Equal(drawn.name + "(Clone)", CreateSoldierManager.instance.tempGameObject.name);
        }
        Run("CreateSoldierManager.CreateSoldierBtn");
        Assert.Equal("더 이상 생성할 수 없습니다.", Info);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HeroKillsWaveOneBreaksTheCastleAndTheFallenPlayerCastleBringsTheWaveDown()
    {
        StartBattle();
        // With a hero, the castle recovers 7 at a time and has 165 max HP.
        Assert.Equal(("+7", 165), (Text("RecoveryText"), PlayerController.instance.maxHp));
        Run("wait 1");
        Assert.Same(MySoldierManager.instance.mySoldiersTr, Hero.transform.parent);
        Assert.Same(Sword, Object.FindObjectsOfType<SwordController>().Single());
        float startX = HeroX;
        Run("wait 20");
        // In 20 seconds the hero advances more than 5 units and earns gold from kills.
        Assert.True(HeroX > startX + 5f);
        Assert.True(PlayerController.instance.gold > 0);

        int keys = KeyManager.instance.lionKey_Easy_Num + KeyManager.instance.gorillaKey_Easy_Num;
        // Waits up to 30 s for the castle to fall; the fall gives either one easy key or the clear
        // drop of 23 gold.
        for (int i = 0; i < 30 && GameSystem.instance.currentWave == 1; i++)
            Run("wait 1");
        Assert.Equal(2, GameSystem.instance.currentWave);
        bool keyDropped = KeyManager.instance.lionKey_Easy_Num + KeyManager.instance.gorillaKey_Easy_Num == keys + 1;
        Assert.True(keyDropped || ItemDrop.instance.itemNameText.text == "클리어!" && ItemDrop.instance.itemInfoText.text == "23 골드 획득!");

        // When the player's castle falls, the wave goes back to 1 and the hero stays in play.
        PlayerController.instance.TakeDamage(1000);
        Run("wait 1");
        Assert.Equal(1, GameSystem.instance.currentWave);
        Assert.True(Hero.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DeadHeroReturnsByCooldownForFiveDiamondsOrAfterAnAd()
    {
        StartBattle();
        Run("wait 1");
        // A fatal hit deactivates the hero, opens the resurrection window, blackens its slot and
        // stops the camera following.
        Hero.SendMessage("TakeDamage", 1000);
        Assert.False(Hero.activeSelf);
        Assert.True(Sword.isDead);
        Assert.True(MenuController.instance.resurrectionWindow.activeSelf);
        Assert.Equal(Color.black, CreateSoldierManager.instance.bottomSlot.image.color);
        Assert.False(CameraHandler.instance.cameraAutoCheck);
        Run("wait 9");
        Assert.False(Hero.activeSelf);
        // The hero returns between 9 and 10.5 seconds after death, at full HP, with the window
        // closed and the auto camera back on.
        Run("wait 1.5");
        Assert.True(Hero.activeSelf);
        Assert.False(Sword.isDead);
        Assert.Equal(Sword.maxHp, Sword.currentHp);
        Assert.False(MenuController.instance.resurrectionWindow.activeSelf);
        Assert.True(CameraHandler.instance.cameraAutoCheck);

        PlayerController.instance.SetDiamondText(9);
        Hero.SendMessage("TakeDamage", 1000);
        // Resurrection costs 5 diamonds: 9 leaves 4, and 4 is not enough for the next one.
        Run("CreateSoldierManager.Resurrection_Btn");
        Assert.True(Hero.activeSelf);
        Assert.Equal(4, PlayerController.instance.diamond);
        Hero.SendMessage("TakeDamage", 1000);
        Run("CreateSoldierManager.Resurrection_Btn");
        Assert.False(Hero.activeSelf);
        Assert.Equal("다이아몬드가 부족합니다.", Info);

        // Argument 0 revives the hero near x = −6, and from there it walks past the respawn point.
        Run("RewardUnityAds.ShowRewardedAd 0");
        Assert.True(Hero.activeSelf);
        Assert.InRange(HeroX, -6f, -5.9f);
        Run("wait 10");
        Assert.True(Hero.activeSelf);
        Assert.True(HeroX > MySoldierManager.instance.respawnPoint.transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UpgradesChangeTheLiveHeroForGoldAndComeBackWithItOnResume()
    {
        StartBattle();
        Run("wait 0.1", "Slot.SelectSoldier", "UpgradeSystem.AtkInc_LV_UP");
        Assert.Equal("골드가 부족합니다", Info);
        // With no gold, the attack upgrade is refused and damage stays at 12.
        Assert.Equal(12, Sword.damage);

        PlayerController.instance.SetGoldText(50000);
        Run("UpgradeSystem.AtkInc_LV_UP", "UpgradeSystem.AtkSpdInc_LV_UP", "UpgradeSystem.MaxHpInc_LV_UP", "UpgradeSystem.MoveInc_LV_UP");
        Assert.Equal((14, 0.82f, 180, 1.6f), (Sword.damage, Sword.attackSpeed, Sword.maxHp, Sword.moveSpeed));
        // One level of each costs 100 + 150 + 100 + 200 = 550 gold, so 49450 remains.
        Assert.Equal(50000 - 100 - 150 - 100 - 200, PlayerController.instance.gold);
        // From level 2, nineteen more tries take the move level to its max of 20, the last try is
        // refused, and speed goes from 1.6 to 2.5.
        Run(Enumerable.Repeat("UpgradeSystem.MoveInc_LV_UP", 19).ToArray());
        Assert.Equal("더 이상 업그레이드가 불가능합니다", Info);
        Assert.Equal(20, Sword.moveInc_LV);
        Assert.Equal(2.5f, Sword.moveSpeed, 3);

        Restart();
        Run("MenuController.PressStart");
        // On resume the hero is back at its upgraded 180 HP even before the first wait, and the
        // game starts without GameStart.
        Assert.Equal(180, Sword.currentHp);
        Run("wait 1");
        Assert.Equal("OneSwordNormal(Clone)", Hero.name);
        Assert.True(GameSystem.instance.isStart);
        Assert.Equal((14, 0.82f, 180, 20), (Sword.damage, Sword.attackSpeed, Sword.maxHp, Sword.moveInc_LV));
        Assert.True(HeroX > MySoldierManager.instance.respawnPoint.transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SlotShowsTheHeroAndDefenceModeHoldsAtTheDefencePoint()
    {
        StartBattle();
        Run("wait 4", "Slot.SelectSoldier");
        // Selecting the slot opens menu_i with the hero's job and stats; selecting it again closes
        // it.
        Assert.True(MenuController.instance.menu_i.activeSelf);
        Assert.Equal("초급기사", UpgradeSystem.instance.jobName_Text.text);
        Assert.StartsWith("공격력 : 12\n타겟 수 : 1\n공격속도 : 0.81\n체력 : 165 / 165", UpgradeSystem.instance.info_Text.text);
        Run("Slot.SelectSoldier");
        Assert.False(MenuController.instance.menu_i.activeSelf);

        Run("StateMode.DefenceMode", "wait 5");
        // In defence mode the hero stands at the defence point's x and the attack button is
        // offered.
        Assert.Equal(StateMode.instance.defencePoint.position.x, HeroX);
        Assert.True(StateMode.instance.atk_Btn.activeSelf);
        Run("wait 3");
        Assert.Equal(StateMode.instance.defencePoint.position.x, HeroX);
        // The castle falls: the wave goes down and the hero comes back still defending.
        PlayerController.instance.TakeDamage(100000);
        Run("wait 3");
        Assert.True(StateMode.instance.atk_Btn.activeSelf);
        Assert.Equal(StateMode.instance.defencePoint.position.x, HeroX);

        // Attack mode sends the hero past the point and offers the defence button.
        Run("StateMode.AttackMode", "wait 1");
        Assert.True(HeroX > StateMode.instance.defencePoint.position.x);
        Assert.True(StateMode.instance.defence_Btn.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CameraFollowsTheHeroAndMovesByHandWithinItsBounds()
    {
        StartBattle();
        Transform camera = Camera.main.transform;
        Run("wait 5");
        // While following, the camera is at most 2 units behind the hero, but never left of minDis
        // + 0.5.
        Assert.InRange(camera.position.x, Mathf.Max(HeroX - 2f, CameraHandler.instance.minDis + 0.5f), HeroX);

        Run("CameraHandler.CameraAutoFalse", "wait 2");
        Assert.Equal((true, false), (MenuController.instance.camera_T.activeSelf, MenuController.instance.camera_F.activeSelf));
        float x = camera.position.x;
        Assert.True(HeroX > x + 1f);
        // A drag of −0.1 moves the camera right by 1; large drags stop at maxDis and minDis.
        Run("drag -0.1");
        Assert.Equal(x + 1f, camera.position.x, 3);
        Run("drag -5");
        Assert.Equal(CameraHandler.instance.maxDis, camera.position.x);
        Run("drag 5");
        Assert.Equal(CameraHandler.instance.minDis, camera.position.x);
        Assert.Empty(Engine.Errors);
    }
}
