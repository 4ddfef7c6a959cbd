using UnityEngine;

public class InAppPurchaseHelper : MonoBehaviour
{
    public UIButton RemoveAdsButton;
    public UILabel RemoveAdsLabel;
    public UIButton RestorePurchasesButton;

    private void Awake()
    {
        // Hide the remove ads button if it has already been purchased.
        bool removeAdsIsPurchased = SaveManager.Instance.IsRemoveAdsEnabled();

        if (RemoveAdsButton != null)
        {
            RemoveAdsButton.gameObject.SetActive(!removeAdsIsPurchased);
        }       
        
        // Always hidden at start, and nothing in this class shows it again.
        RestorePurchasesButton.gameObject.SetActive(false);

        // Subscribed in Awake, before Start calls Init, so the handler is attached before any
        // store result can raise the event.
        InAppPurchaseManager.ProductRemoveAdsUpdated += InAppPurchaseManager_ProductRemoveAdsUpdated;
    }

    /// <summary>
    /// Load the in app purchases with the google manager
    /// </summary>
    private void Start()
    {
        // Init returns early after its first call, so reloading this scene does not add duplicate
        // listeners or reload the store.
        InAppPurchaseManager.Init();
    }

    /// <summary>
    /// When the in app purchase manager lets us know the Remove Ads product was updated, we need to check if its purchased.
    /// </summary>
    /// <param name="isPurchased">Whether the remove ads product is purchased (true) or not (false)</param>
    private void InAppPurchaseManager_ProductRemoveAdsUpdated(bool isPurchased)
    {
        Debug.Log(string.Format("Remove Ads Button Updated to {0}!", isPurchased));

        if (isPurchased)
        {
            Debug.Log(string.Format("Remove Ads Purchased, so hide the button!", isPurchased));

            if (RemoveAdsButton != null)
            {
                RemoveAdsButton.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log(string.Format("Remove Ads wasn't purchased, set the button back to how it was!", isPurchased));
        }
    }

    /// <summary>
    /// Purchase the remove ads product.
    /// </summary>
    public void PurchaseRemoveAds()
    {
        AnalyticsManager.ClickedOnRemoveAds();
        InAppPurchaseManager.purchase(InAppPurchaseManager.Products.remove_ads.ToString());
    }

    public void RestorePurchases()
    {
        Debug.Log("Restoring Purchases");
        InAppPurchaseManager.restorePurchases();
    }
    

    public void ClearPlayerPrefs() {
        // Erases every PlayerPrefs key, not only purchase data.
        PlayerPrefs.DeleteAll();
    }
}
