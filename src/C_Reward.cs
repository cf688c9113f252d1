/*
 * Wraps the AdMob rewarded-video singleton. f_Init subscribes the handlers once, f_Load requests
 * an ad with the first reward ID from C_YourData, and f_Show plays it only when loaded, storing a
 * key for the reward callback. The fields are static, so all instances share one ad and one
 * pending key. After a close the next ad loads at once, and after a load failure a retry is
 * scheduled 5.5 s later. When the reward arrives, the stored key decides which aircraft to unlock.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
public class C_Reward : MonoBehaviour 
{
	private static RewardBasedVideoAd 	m_rewardBasedVideo = null;
	private static bool 				m_isInit;	// инициализирован ли уже скрипт
	private static string 				m_key;		// ключ вознаграждения
	private static int					m_value;	// значение вознаграждения


	public C_Reward f_Init()
	{
		// The static flag stops handlers from being added twice, even when a second component
		// calls f_Init.
		if(!m_isInit)
		{
			m_rewardBasedVideo = RewardBasedVideoAd.Instance;
			m_rewardBasedVideo.OnAdLoaded += 				OnAdLoadedReward;
			m_rewardBasedVideo.OnAdFailedToLoad += 			OnAdFailedToLoadReward;
			m_rewardBasedVideo.OnAdOpening += 				OnAdOpeningReward;
			m_rewardBasedVideo.OnAdStarted += 				OnAdStartedReward;
			m_rewardBasedVideo.OnAdRewarded += 				OnAdRewardedReward;
			m_rewardBasedVideo.OnAdClosed += 				OnAdClosedReward;
			m_rewardBasedVideo.OnAdLeavingApplication += 	OnAdLeavingApplicationReward;

			m_isInit = true;
		}

		return this;
	}

	/// <summary>
	/// Builds a request carrying test devices, a keyword, targeting settings and an extra option.
	/// </summary>
	private AdRequest f_CreateAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
	public void f_Load()
	{
		if(m_isInit)
		{
			// Uses element 0 of the reward ID array, so that array must not be empty.
			m_rewardBasedVideo.LoadAd(f_CreateAdRequest(), NorraRen.C_YourData.mc_this.f_GetRewardId()[0]);
		}
	}	
	public bool f_Show(string _key, int _value)
	{
		if(m_isInit)
		{
			// If no ad is ready, a load is started and false is returned, so the caller has to try
			// again later.
			if(m_rewardBasedVideo.IsLoaded())
			{
				m_key = _key;
				m_value = _value;
				m_rewardBasedVideo.Show();
				return true;
			}
			else
				f_Load();
		}
		return false;
	}		
	public void OnAdLoadedReward(object sender, EventArgs args)
	{
		Debug.Log("OnAdLoadedReward event received");
	}
	public void OnAdFailedToLoadReward(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("OnAdFailedToLoadReward event received with message: " + args.Message);

		// Retries keep being scheduled every 5.5 s for as long as loading fails.
		Invoke("f_Load", 5.5f);
	}
	public void OnAdOpeningReward(object sender, EventArgs args)
	{
		Debug.Log("OnAdOpeningReward event received");
	}
	public void OnAdStartedReward(object sender, EventArgs args)
	{
		Debug.Log("OnAdStartedReward event received");
	}
	public void OnAdClosedReward(object sender, EventArgs args)
	{
		Debug.Log("OnAdClosedReward event received");

		f_Load();
	}
	public void OnAdRewardedReward(object sender, Reward args)
	{
		string 	stReward 	= args.Type;
		double 	dCountReward= args.Amount;

		C_RepairAircraftController repairAircraftController = FindObjectOfType<C_RepairAircraftController>();

		Debug.Log("OnAdRewardedReward event received for " + dCountReward.ToString() + " " + stReward);

		// Keys "Aircraft_0" to "Aircraft_3" unlock aircraft 0 to 3; any other key grants nothing,
		// and the reward type and amount are only logged.
		if (m_key == "Aircraft_0")
		{
			repairAircraftController.AnLockAircraft(0);
		}
		else if (m_key == "Aircraft_1")
		{
			repairAircraftController.AnLockAircraft(1);
		}
		else if (m_key == "Aircraft_2")
		{
			repairAircraftController.AnLockAircraft(2);
		}
		else if (m_key == "Aircraft_3")
		{
			repairAircraftController.AnLockAircraft(3);
		}
	}
	public void OnAdLeavingApplicationReward(object sender, EventArgs args)
	{
		Debug.Log("OnAdLeavingApplicationReward event received");
	}	
}
