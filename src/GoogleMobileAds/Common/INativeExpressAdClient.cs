using System;

using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface that all platform specific clients must implement to support the
    /// <see cref="GoogleMobileAds.Api.BannerView"/> class.
    /// </summary>
    public interface INativeExpressAdClient
    {
        #region NativeExpressAdView callback methods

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

        #region NativeExpressAdView methods
        /// <summary>
        /// Anchors the view at a named screen position. The overload below places its top-left
        /// corner at pixel x,y instead, matching IBannerClient's pair.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Returns nothing; success or failure is reported through OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
        #endregion
    }
}
