/*
 * Access to one custom native template ad: its template ID, named text and image assets, click
 * reporting and impression recording.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        String GetTemplateId();

        Byte[] GetImageByteArray(String key);

        List<String> GetAvailableAssetNames();

        String GetText(String key);

        void PerformClick(String assetName);

        void RecordImpression();
    }
}
