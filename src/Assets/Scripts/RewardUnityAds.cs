/*
 * Shows Unity Ads rewarded videos and grants the same five rewards, keyed by type, as the Google
 * ad component. Initialization in Start uses the Android game id only. ShowRewardedAd records the
 * type and shows the ad with HandleShowResult as its callback. That callback grants the reward and
 * updates the achievement counters only when the video finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// 보상형 광고 구현 class (유니티 광고 this class = AdInfoMan_android)
/// </summary>
public class RewardUnityAds : MonoBehaviour
{
    private const string android_game_id = "YOUR_ANDROID_GAME_ID";
    private const string ios_game_id = "xxxxxxx";
    private const string rewarded_video_id = "rewardedVideo";

    public int type;

    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        Advertisement.Initialize(android_game_id);
    }

    public void ShowRewardedAd(int num)
    {
        // When no ad is ready the call does nothing: type keeps its old value and the player gets
        // no feedback.
        if (Advertisement.IsReady(rewarded_video_id))
        {
            type = num;

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            Advertisement.Show(rewarded_video_id, options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // This uses the same mapping as the Google ad handler, so a type outside 0 to 4
                // grants nothing but is still counted.
                switch (type)
                {
                    case 0:
                        CreateSoldierManager.instance.AD_Resurrection_Btn();
                        break;
                    case 1:
                        MenuController.instance.SuperReincarnationBtn();
                        break;
                    case 2:
                        MenuController.instance.Menu_U_Open();
                        break;
                    case 3:
                        DiaBirdController.instance.ReceiveDia();
                        break;
                    case 4:
                        GoldADController.instance.ReceiveGold();
                        break;
                }

                AchievementsManager.instance.adCount++;

                if(AchievementsManager.instance.Q_Clear27.Equals(false))
				{
                    AchievementsManager.instance.Q1_Q2Clear();
                }

                break;
            // Skipped and failed views only log, so they neither give a reward nor increase
            // adCount.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");

                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }
}
