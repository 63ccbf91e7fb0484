namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface that all platform specific clients must implement to support the
    /// <see cref="GoogleMobileAds.Api.MobileAds"/> class.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the GoogleMobileAds library.
        /// </summary>
        /// <remarks>
        /// You must call Initialize before loading any ads. Call this method once during the course
        /// of your app's lifetime.
        /// </remarks>
        /// <param name="appId">The AdMob application ID.</param>
        void Initialize(string appId);
    }
}
