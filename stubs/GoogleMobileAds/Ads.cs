// Mobile Ads stand-in (not the Google plug-in): ads load at once, showing logs and unloads, a watched video rewards.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd {
		string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		/// <summary>
		/// Loading finishes at once here, whereas the plug-in loads in the background and reports
		/// later.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() {
			if (!loaded) return;
			Debug.Log("interstitial shown: " + adUnitId);
			loaded = false;
		}
	}

	public class RewardBasedVideoAd {
		static RewardBasedVideoAd instance = new RewardBasedVideoAd();
		public static RewardBasedVideoAd Instance { get { return instance; } }
		public event EventHandler<Reward> OnAdRewarded;
		string adUnitId;
		public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; }
		public bool IsLoaded() { return adUnitId != null; }
		public void Show() {
			if (adUnitId == null) return;
			Debug.Log("rewarded video shown: " + adUnitId);
			adUnitId = null;
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}

	public class Reward : EventArgs { }
	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
}
