using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface that all platform specific clients must implement to support the
    /// <see cref="GoogleMobileAds.Api.BannerView"/> class.
    /// </summary>
    public interface IBannerClient
    {
        #region BannerView callback methods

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

        #region BannerView methods
        /// <summary>
        /// Creates a native banner ad view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">The <see cref="AdSize"/> for the ad.</param>
        /// <param name="position">The <see cref="AdPosition"/> for the ad view on the screen.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Creates a native banner ad view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">The <see cref="AdSize"/> for the ad.</param>
        /// <param name="x">The horizontal pixel position of the top-left corner of the native banner.</param>
        /// <param name="y">The vertical pixel position of the top-left corner of the native banner.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Loads a native banner ad.
        /// </summary>
        /// <param name="request">The ad request used to load a native banner ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the <see cref="BannerView"/> on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the <see cref="BannerView"/> from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys a native banner ad.
        /// </summary>
        void DestroyBannerView();
        #endregion
    }
}
