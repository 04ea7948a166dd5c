using System;
using System.Collections.Generic;
using PluginInterface;
using UnityEngine;

/// <summary>
/// Buys the shop's products from the store; an IAPKey's name is its store product id.
/// </summary>
public class IAPManager : Singleton<IAPManager>
{
    // Hints granted by each product.
    private static readonly Dictionary<IAP.IAPKey, int> hint_values = new Dictionary<IAP.IAPKey, int>
    {
        { IAP.IAPKey.wordpuzzlehint1, 5 },
        { IAP.IAPKey.wordpuzzlehint2, 15 },
        { IAP.IAPKey.wordpuzzlehint3, 40 },
        { IAP.IAPKey.wordpuzzlehint4, 100 },
        { IAP.IAPKey.wordpuzzlehint5, 250 },
        { IAP.IAPKey.wordpuzzleremoveads, 0 },
    };

    protected override void Awake()
    {
        base.Awake();
        BillingInstance.onRestored = restored;
    }

    /// <summary>
    /// finished is called only when the store answers SUCCESS, since the shop grants the product
    /// without looking at the response.
    /// </summary>
    public void Purchase(IAP.IAPKey key, Action<IAP.IAPKey, IAP.IAPResponse, string> finished)
    {
        BillingInstance.Purchase(key.ToString(), (productId, paid) =>
        {
            IAP.IAPResponse response = paid ? IAP.IAPResponse.SUCCESS : IAP.IAPResponse.FAIL;
            Debug.Log("Purchase " + productId + ": " + response);
            if (response == IAP.IAPResponse.SUCCESS)
            {
                finished(key, response, string.Empty);
            }
        });
    }

    public int GetVal(IAP.IAPKey key)
    {
        return hint_values[key];
    }

    private void restored(string productId)
    {
        if (productId == IAP.IAPKey.wordpuzzleremoveads.ToString())
        {
            user_data.Instance.get_No_Ads();
        }
    }
}
