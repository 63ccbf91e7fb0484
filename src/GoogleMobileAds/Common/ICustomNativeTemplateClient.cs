using System.Collections.Generic;

using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Contains methods for accessing the mappings of a custom native ad.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Keys used by the getters and PerformClick are asset names, as listed by
        /// GetAvailableAssetNames.
        /// </summary>
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);
        void RecordImpression();
    }
}
