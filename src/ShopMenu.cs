/*
 * Starts in-app purchases through the IAPManager singleton and applies their result. The
 * remove-ads key turns ads off, and every purchase grants hints worth the key's value and logs a
 * purchase event. removeAdsButton is hidden once ads are disabled, and OnEnable hides it again on
 * later visits.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShopMenu : MonoBehaviour
{
    public GameObject removeAdsButton;

    private IAPManager iaps { get { return Singleton<IAPManager>.Instance; } }

    /// <summary>
    /// response and err are not read, so the grant runs on every callback. The remove-ads key also
    /// receives hints equal to its own value.
    /// </summary>
    private void OnFinishedPurchase(IAP.IAPKey key, IAP.IAPResponse response, string err)
    {
        if (key == IAP.IAPKey.wordpuzzleremoveads)
        {
            user_data.Instance.get_No_Ads();
        }        

        user_data.Instance.get_Hints(iaps.GetVal(key));

        brandings.instance.FirebaseEvent(brandings.firebaseTasks.purchase_IAP, brandings.firebaseValues.iap, iaps.GetVal(key));

        if(user_data.Instance.adsDissabled) {
            removeAdsButton.SetActive(false);
        }
    }

    public void PurchaseItem(int val)
    {
        iaps.Purchase((IAP.IAPKey)val, OnFinishedPurchase);
    }

    /// <summary>
    /// val must match an IAPKey name exactly; otherwise Enum.Parse throws ArgumentException.
    /// </summary>
    public void PurchaseItem(string val)
    {
        IAP.IAPKey key = (IAP.IAPKey)System.Enum.Parse(typeof(IAP.IAPKey), val);
        iaps.Purchase(key, OnFinishedPurchase);
    }

    void Start()
    {
    }
    
    void Update()
    {
    }

    void OnEnable() {
        if(user_data.Instance.adsDissabled) {
            removeAdsButton.SetActive(false);
        }
    }

}
