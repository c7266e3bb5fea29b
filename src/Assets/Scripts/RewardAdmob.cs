/*
 * Shows rewarded video ads through the Google Mobile Ads singleton and hands out the reward chosen
 * by the last button press. Start initializes the SDK, subscribes this component's handlers and
 * requests the first ad, and OnDestroy removes the same handlers. OnBtnViewAdClicked stores a
 * reward type and shows a loaded ad. OnAdRewarded then routes that type to the matching manager
 * and updates the achievement counters, and OnAdClosed requests the next ad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

/// <summary>
/// 보상형 광고 구현 class (구글 광고)
/// </summary>
public class RewardAdmob : MonoBehaviour
{
	private InterstitialAd interstitialAd;
	private RewardBasedVideoAd ad;

	[SerializeField] private string appId;
	[SerializeField] private string unitId;
	[SerializeField] private bool isTest;
	[SerializeField] private string deviceId;

	public Text AdInfoText;
	public int type;

	void Start()
	{
		AdInfoText.gameObject.SetActive(false);
		MobileAds.Initialize(appId);
		ad = RewardBasedVideoAd.Instance;
		ad.OnAdLoaded += OnAdLoaded;
		ad.OnAdFailedToLoad += OnAdFailedToLoad;
		ad.OnAdOpening += OnAdOpening;
		ad.OnAdStarted += OnAdStarted;
		ad.OnAdRewarded += OnAdRewarded;
		ad.OnAdClosed += OnAdClosed;
		ad.OnAdLeavingApplication += OnAdLeavingApplication;
		LoadAd();
	}

	void OnDestroy()
	{
		ad.OnAdLoaded -= OnAdLoaded;
		ad.OnAdFailedToLoad -= OnAdFailedToLoad;
		ad.OnAdOpening -= OnAdOpening;
		ad.OnAdStarted -= OnAdStarted;
		ad.OnAdRewarded -= OnAdRewarded;
		ad.OnAdClosed -= OnAdClosed;
		ad.OnAdLeavingApplication -= OnAdLeavingApplication;
	}

	void LoadAd()
	{
		AdRequest request = new AdRequest.Builder().Build();
		// In test mode a non-empty deviceId adds the simulator and that device as test devices. An
		// empty deviceId keeps the plain request and replaces unitId with the fixed string below.
		if (isTest)
		{
			if (deviceId.Length > 0)
			{
				request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice(deviceId)
			.Build();
			}

			else
			{
				unitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

			}
		}
		ad.LoadAd(request, unitId);
	}

	public void OnBtnViewAdClicked(int num)
	{
		// The type is saved before showing so that the reward callback knows which reward to give.
		type = num;
		if (ad.IsLoaded())
		{
			ad.Show();
		}
		else
		{
			// When no ad is ready, a load is started but nothing is shown, so the player must
			// press again once the ad arrives.
			LoadAd();
		}
	}

	void OnAdLoaded(object sender, EventArgs args)
	{
	}

	void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		AdInfoText.gameObject.SetActive(true);
		AdInfoText.text = $"연결에 실패했습니다. \n인터넷 연결 상태를 확인해주세요.";
	}

	void OnAdOpening(object sender, EventArgs e)
	{
		Debug.Log("OnAdOpening");

	}

	void OnAdStarted(object sender, EventArgs e)
	{
		Debug.Log("OnAdStarted");

	}

	void OnAdRewarded(object sender, Reward e)
	{
		// Types 0 to 4 each call one manager method. Any other value calls none, but the ad is
		// still counted below.
		switch(type)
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

		// The achievement check runs on every reward until Q_Clear27 becomes true.
		if (AchievementsManager.instance.Q_Clear27.Equals(false))
		{
			AchievementsManager.instance.Q1_Q2Clear();
		}
	}

	void OnAdClosed(object sender, EventArgs e)
	{
		AdInfoText.gameObject.SetActive(false);
		// The next ad is requested right away so that a later press can show it without waiting.
		LoadAd();
	}

	void OnAdLeavingApplication(object sender, EventArgs e)
	{
		AdInfoText.gameObject.SetActive(false);
	}
}
