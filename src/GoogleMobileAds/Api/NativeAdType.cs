namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the kind of native ads that can be created by the publisher.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, with value 0, the default.
        /// </summary>
        CustomTemplate
    }
}
