namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the screen positions where the BannerView and NativeExpressAdView can be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Implicit values are 0 to 6 in this order; reordering changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
