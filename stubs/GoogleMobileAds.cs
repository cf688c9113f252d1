// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api, the pre-6.0 rewarded-video API as C_Reward calls it).
// A request that names the simulator as a test device gets a blank test ad; anything else gets no fill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender { Unknown, Male, Female }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public List<string> TestDevices { get; private set; }

		public class Builder
		{
			readonly List<string> testDevices = new List<string>();
			public Builder AddTestDevice(string deviceId) { testDevices.Add(deviceId); return this; }
			/// <summary>
			/// Keyword, gender, birthday, child-directed tag and extras are dropped here; the real
			/// builder puts them in the request.
			/// </summary>
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest { TestDevices = new List<string>(testDevices) }; }
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
		/// <summary>Set by a test: the next LoadAd fails with "No fill".</summary>
		public static bool FailNextLoad;

#pragma warning disable CS0067	// OnAdLeavingApplication: a blank test ad never leaves the app
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
#pragma warning restore CS0067
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		bool loaded;
		string unit;

		RewardBasedVideoAd() { }

		/// <summary>
		/// All events fire inside this call; the real plugin raises them later, once the ad network
		/// answers.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId)
		{
			unit = adUnitId;
			loaded = !FailNextLoad && request.TestDevices.Contains(AdRequest.TestDeviceSimulator);
			FailNextLoad = false;
			if (loaded)
			{
				Engine.Print("ad: rewarded video loaded (unit " + unit + ")");
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
				return;
			}
			Engine.Print("ad: rewarded video failed to load (unit " + unit + "): No fill");
			OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			// A fixed reward; the real one comes from the ad unit's settings.
			Reward reward = new Reward { Type = "coins", Amount = 10 };
			Engine.Print("ad: rewarded video shown (unit " + unit + "), reward " + reward.Amount + " " + reward.Type);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, reward);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
