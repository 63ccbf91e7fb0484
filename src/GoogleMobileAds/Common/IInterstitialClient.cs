using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface that all platform specific clients must implement to support the
    /// <see cref="GoogleMobileAds.Api.InterstitialAd"/> class.
    /// </summary>
    public interface IInterstitialClient
    {
        #region Interstitial callback methods

        /// <summary>
        /// Called when an ad request has successfully loaded an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called after the ad has finished recording a click and is about to show the resulting
        /// content.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the ad closed and control is returning to the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad has led to the user leaving the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        #region Interstitial methods

        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an interstitial ad.
        /// </summary>
        /// <param name="request">The ad request used to load an interstitial ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Gets whether or not the interstitial ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial.
        /// </summary>
        void DestroyInterstitial();

        #endregion
    }
}
