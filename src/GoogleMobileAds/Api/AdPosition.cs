namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The values that may be passed to BannerView or InterstitialAd constructors to choose a
    /// position for the ad. In either case, the position you select may also determine where the ad
    /// is anchored.
    /// </summary>
    ///
    public enum AdPosition
    {
        /// <summary>
        /// Members get values 0 to 6 in declaration order. Reordering them changes any stored or
        /// cast value.
        /// </summary>
        Top, // Anchors the ad to the top of a phone's screen or tablet's landscape mode screen .
        Bottom, // Anchors the ad to the bottom of a phone's screen or tablet's landscape mode screen .
        TopLeft, // Anchors the ad to the top left corner of the screen .
        TopRight, // Anchors the ad to the top right corner of the screen .
        BottomLeft, // Anchors the ad to the bottom left corner of the screen .
        BottomRight, // Anchors the ad to the bottom right corner of the screen .
        Center, // Centers the ad on the screen .
    }
}
