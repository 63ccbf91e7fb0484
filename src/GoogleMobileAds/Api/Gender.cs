namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerate options for indicating the user's gender to an ad network.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value means Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
