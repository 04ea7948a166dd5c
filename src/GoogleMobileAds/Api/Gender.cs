namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender types for demographic information.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset Gender field means Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
