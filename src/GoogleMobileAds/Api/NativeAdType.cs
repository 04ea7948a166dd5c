namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types the Google Mobile Ads SDK supports.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so it is also the default value.
        /// </summary>
        CustomTemplate
    }
}
