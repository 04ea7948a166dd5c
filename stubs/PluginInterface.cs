// Stand-in for PluginInterface, the billing and house-ad services. Every purchase answers unpaid,
// unless a test's own call marked the product owned; no house ads are served.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PluginInterface
{
    public static class BillingInstance
    {
        static readonly HashSet<string> owned = new HashSet<string>();
        /// <summary>Who hears of each owned product that a restore reports.</summary>
        public static Action<string> onRestored;

        public static void Purchase(string productId, Action<string, bool> finished)
        {
            bool paid = owned.Contains(productId);
            Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
            finished(productId, paid);
        }

        public static void RestorePurchases()
        {
            Debug.Log("Billing: restoring " + owned.Count + " owned products");
            foreach (string productId in new List<string>(owned)) onRestored?.Invoke(productId);
        }

        /// <summary>For a test's own call only: the product counts as paid and owned.</summary>
        public static void MarkOwned(string productId) { owned.Add(productId); }
        public static void ClearOwned() { owned.Clear(); }
    }

    public static class HouseAdInstance
    {
        public static void Create() { Debug.Log("House ads: service started, no ads served"); }
    }
}

/// <summary>The house-ad holder: no house ads are served here.</summary>
public class MultiHouseAd : MonoBehaviour
{
    public bool AreAds() { return false; }
}
