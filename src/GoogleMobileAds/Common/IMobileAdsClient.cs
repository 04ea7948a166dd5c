/*
 * Ads client contract: initialization with an app ID, plus application audio volume and mute
 * settings.
 */
using System;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(String appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
