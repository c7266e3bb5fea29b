/*
 * Checks the opening screens. Pressing start hides the title, moves the right menu into place and
 * keeps the screen awake without starting a battle. Each menu opens and closes, either by toggling
 * active or by sliding to x 0 and then past 2000. A returning player's wave, money and castle bow
 * with its level come back after Restart.
 */
using UnityEngine;
using Xunit;

/// <summary>The title, the menus, and a returning player's saved game.</summary>
public class StartTests : SceneTest
{
    [Fact]
    public void NewPlayerPressStartBringsInTheHeroListAndKeepsTheScreenAwake()
    {
        MenuController menu = MenuController.instance;

        Run("MenuController.PressStart");

        Assert.False(menu.pressStart.activeSelf);
        // PressStart must leave the right menu at exactly this local position.
        Assert.Equal(new Vector3(0f, -35f, -61.4f), menu.menu_r.transform.localPosition);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.False(GameSystem.instance.isStart);
    }

    [Fact]
    public void MenusOpenAndCloseAndInfoTextsClearThemselves()
    {
        // infoText is empty 1.1 seconds after it was set. The notice still shows 0.6 seconds after
        // its own text, and half a second more clears it.
        Run("MenuController.PressStart", "InfoTextController.Text 안내", "wait 0.5", "InfoTextController.NoticeText 공지", "wait 0.6");
        Assert.Equal(("", "공지"), (Text("infoText"), Text("noticeText")));
        Run("wait 0.5");
        Assert.Equal("", Text("noticeText"));

        MenuController menu = MenuController.instance;
        foreach (var (name, window) in new[] { ("A", menu.menu_a), ("Help", menu.menu_help), ("K", menu.menu_k), ("Window", menu.menu_window), ("Shop", menu.menu_Shop), ("U", menu.menu_u) })
        {
            Run("MenuController.Menu_" + name + "_Open");
            Assert.True(window.activeSelf, name);
            Run("MenuController.Menu_" + name + "_Close");
            Assert.False(window.activeSelf, name);
        }
        // These menus slide rather than toggle: open puts them at x 0 and close moves them past x
        // 2000.
        foreach (var (name, window) in new[] { ("T", menu.menu_t), ("S", menu.menu_s), ("H", menu.menu_h), ("CS", menu.menu_cs) })
        {
            Run("MenuController.Menu_" + name + "_Open");
            Assert.Equal(0f, window.transform.localPosition.x);
            Run("MenuController.Menu_" + name + "_Close");
            Assert.True(window.transform.localPosition.x > 2000f, name);
        }
        Run("MenuController.Menu_Upgrade_Open");
        Assert.True(menu.menu_i.activeSelf);
        Run("MenuController.Menu_Upgrade_Close");
        Assert.False(menu.menu_i.activeSelf);
    }

    [Fact]
    public void ReturningPlayerGetsWaveMoneyAndBowsBackAndGoldIsSavedEveryTenSeconds()
    {
        StartBattle();
        PlayerController player = PlayerController.instance;
        player.SetGoldText(5000);
        player.SetDiamondText(40);
        player.SetHonorText(30);
        Run("CreateSoldierManager.CreateNormalBow", "CastleBowUpgrade.Atk_Inc_Btn");
        GameSystem.instance.currentWave = 4;
        GameSystem.instance.Save();
        // Gold is changed after the explicit Save, and the wait runs past ten seconds so the
        // periodic gold save happens before Restart.
        player.SetGoldText(1000);
        Run("wait 10.1");

        Restart();
        Run("MenuController.PressStart");

        Assert.Equal(4, GameSystem.instance.currentWave);
        Assert.Equal("Wave-4", Text("waveText"));
        Assert.Equal("5,900", Text("GoldText"));
        Assert.Equal("40", Text("DiamondText"));
        // Honor returns as 25 from the 30 set before the bow and its upgrade were bought, while
        // diamonds stay at 40.
        Assert.Equal("25", Text("HonorText"));
        Assert.Equal(1, CreateSoldierManager.instance.castleBowCount);
        Assert.Single(GameObject.FindGameObjectsWithTag("CastleBow"));
        // One attack upgrade on the single castle bow leaves it at level 2 after the restart.
        Assert.Equal(2, CastleBowUpgrade.instance.bowAttack_LV);
        Assert.NotNull(MySoldierManager.instance.mySoldier);
    }
}
