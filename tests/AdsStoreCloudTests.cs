/*
 * Checks the rewarded ads, the gold ad, the store packs and the cloud record by feeding command
 * strings to Run, then reading the scene's texts, the player's fields and the JSON database the
 * game writes under saveDir. Store outcomes are read from what the purchaser prints to standard
 * error, which Logged captures. Whether a purchase is paid depends on the static
 * UnityPurchasing.testPaid flag. Restart followed by MenuController.PressStart shows which values
 * survive a reload.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Rewarded ads (Unity Ads, AdMob), the gold ad, the store packs and the cloud record, through the stand-ins.</summary>
public class AdsStoreCloudTests : SceneTest
{
    /// <summary>
    /// Re-reads the database file on each access, so every lookup sees what the game last wrote;
    /// records are keyed by player ID.
    /// </summary>
    JsonNode Users => JsonNode.Parse(File.ReadAllText(Path.Combine(saveDir, "firebase-database.json")))["Users"];

    /// <summary>
    /// Runs the commands with standard error redirected into a buffer and returns the text written
    /// there.
    /// </summary>
    string Logged(params string[] lines)
    {
        TextWriter stderr = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            Run(lines);
        }
        finally
        {
            // Restored in finally so that a throwing command does not leave later tests writing
            // into this buffer.
            Console.SetError(stderr);
        }
        return log.ToString();
    }

    [Fact]
    public void GoldAdOpensAfterItsTimerAndTheUnityAdPaysWaveTimes200()
    {
        GoldADController goldAd = GoldADController.instance;
        // Thirty seconds in the menu, before any hero is drawn, leave the gold-ad object hidden.
        Run("MenuController.PressStart", "wait 30");
        Assert.False(goldAd.GoldAd.activeSelf);
        // One second into the game, opening the window is refused: the timer reads 0:28 and the
        // window stays closed.
        Run("CreateSoldierManager.CreateSoldierBtn", "MenuController.GameStart", "wait 1", "GoldADController.AdGoldWindowOpen");
        Assert.Equal("0:28", goldAd.TimeText.text);
        Assert.False(goldAd.AdGoldWindow.activeSelf);

        // After 29 more seconds the timer reads Get! and the window opens, offering 200 gold on
        // wave 1.
        Run("wait 29", "GoldADController.AdGoldWindowOpen");
        Assert.Equal("Get!", goldAd.TimeText.text);
        Assert.True(goldAd.AdGoldWindow.activeSelf);
        Assert.Equal("200", goldAd.GoldText.text);

        int gold = PlayerController.instance.gold;
        // Argument 4 selects the gold-ad reward, so the gold text becomes the old gold plus 200.
        Run("RewardUnityAds.ShowRewardedAd 4");
        Assert.Equal((gold + 200).ToString(), Text("GoldText"));
        // A second later the window is closed, the timer has restarted at 0:28 and the ad has
        // counted toward the achievement.
        Run("wait 1");
        Assert.False(goldAd.AdGoldWindow.activeSelf);
        Assert.Equal("0:28", goldAd.TimeText.text);
        Assert.Equal(1, AchievementsManager.instance.adCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AdmobAdGivesTheDiamondBirdsRewardAndAFailedLoadSaysSo()
    {
        // Argument 3 pays 5 diamonds, starting from zero, and counts as one ad.
        Run("MenuController.PressStart", "RewardAdmob.OnBtnViewAdClicked 3");
        Assert.Equal("5", Text("DiamondText"));
        Assert.Equal(1, AchievementsManager.instance.adCount);

        RewardAdmob admob = UnityEngine.Object.FindObjectOfType<RewardAdmob>();
        // Clearing the private unitId through reflection makes a later click fail and show the
        // failure text.
        typeof(RewardAdmob).GetField("unitId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(admob, "");
        // Only one of these two clicks pays: diamonds go from 5 to 10.
        Run("RewardAdmob.OnBtnViewAdClicked 3", "RewardAdmob.OnBtnViewAdClicked 3");
        Assert.True(admob.AdInfoText.gameObject.activeSelf);
        Assert.StartsWith("연결에 실패했습니다.", admob.AdInfoText.text);
        Assert.Equal("10", Text("DiamondText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnpaidPurchaseChangesNothingAndRestoreIsNotSupportedHere()
    {
        StartBattle();
        // With testPaid false, both packs are declined and neither gold nor diamonds change.
        string log = Logged("InAppPurchaser.BuyProductID gold_1", "InAppPurchaser.BuyProductID dia_1", "InAppPurchaser.RestorePurchase");

        Assert.Equal("0", Text("GoldText"));
        Assert.Equal(0, PlayerController.instance.diamond);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'dia_1', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log);
    }

    [Fact]
    public void PaidPacksAddTheirAmountsAndAreSaved()
    {
        StartBattle();
        // testPaid is static, so the finally block resets it to false even if a purchase throws.
        UnityPurchasing.testPaid = true;
        try
        {
            // Buys all six packs of each currency, eighteen purchases in all.
            foreach (string kind in new[] { "gold", "dia", "honor" })
                for (int i = 1; i <= 6; i++)
                    Run("InAppPurchaser.BuyProductID " + kind + "_" + i);
        }
        finally
        {
            UnityPurchasing.testPaid = false;
        }
        // The six gold packs add 23,600,000 in total; after a reload, gold, diamonds and honor
        // still show their pack totals.
        Assert.Equal("23,600,000", Text("GoldText"));

        Restart();
        Run("MenuController.PressStart");
        Assert.Equal("23,600,000", Text("GoldText"));
        Assert.Equal("23,600", Text("DiamondText"));
        Assert.Equal("2,360,000", Text("HonorText"));
    }

    [Fact]
    public void NewPlayerGetsACloudIdKeptOnReturnAndWrittenAtReincarnation()
    {
        string id = PlayerController.instance.id;
        // A fresh save gets a seven-digit ID, which is shown on the ID text and stored as the
        // userId of the record under that same key.
        Assert.Matches("^[0-9]{7}$", id);
        Assert.Equal("ID : " + id, Text("IDText"));
        Assert.Equal(id, (string)Users[id]["userId"]);

        StartBattle();
        string job = PlayerController.instance.player.name;
        // Reincarnation writes 1 as the count and the current hero's name as the job into that
        // record.
        Run("MenuController.ReincarnationBtn");
        Assert.Equal(1, (int)Users[id]["rc"]);
        Assert.Equal(job, (string)Users[id]["job"]);

        // After a reload the same ID is shown, so it is read back rather than drawn again.
        Restart();
        Run("MenuController.PressStart");
        Assert.Equal("ID : " + id, Text("IDText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewIdIsNoneOfTheStoredUsers()
    {
        string first = PlayerController.instance.id;

        // The same draws again on a new save: the first ID drawn is taken, so another is drawn.
        UnityEngine.Random.InitState(7);
        Restart();
        Run("wait 0.1");

        string second = PlayerController.instance.id;
        // Both records remain in the database, so the second save did not overwrite the first
        // user's entry.
        Assert.NotEqual(first, second);
        Assert.Equal(first, (string)Users[first]["userId"]);
        Assert.Equal(second, (string)Users[second]["userId"]);
    }
}
