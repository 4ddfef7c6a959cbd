using System;
using UnityEngine;
using UnionAssets.FLE;


/// <summary>
/// Static wrapper around the Android billing plugin. It turns billing results into SaveManager
/// flags and the two product events.
/// </summary>
public class InAppPurchaseManager {
	
	public delegate void ProductStateUpdateHandler(bool isPurchased);	
	public static event ProductStateUpdateHandler ProductRemoveAdsUpdated;
    public static event ProductStateUpdateHandler ProductGrid5x5Updated;

    static bool isInited = false;

    private static bool ListenersAdded = false;

    /// <summary>
    /// Inits the manager.
    /// </summary>
    public static void Init() {
	
		// Makes Init idempotent. The flag is set only after every listener is added and the store
		// load is requested.
		if(ListenersAdded) {
			return;
		}
		
	    AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
	    AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
	    AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
	    // Listeners are registered before the load so the setup-finished callback cannot be
	    // missed.
	    AndroidInAppPurchaseManager.instance.loadStore();
		
		ListenersAdded = true;
	}

    /// <summary>
    /// Buys the target product.
    /// </summary>
    /// <param name="SKU">SK.</param>
    public static void purchase(string SKU) {
	    AndroidInAppPurchaseManager.instance.purchase(SKU);
	}

    /// <summary>
    /// Consume product so it could be purchased again.
    /// Only products with "managed by user" consumption state requires manual consumption.
    /// </summary>
    /// <param name="SKU">SK.</param>
    public static void consume(string SKU) {
		AndroidInAppPurchaseManager.instance.consume(SKU);
	}

    public static void restorePurchases() {
	}

    /// <summary>
    /// Wheater the store inited or not. All billing opetations wont proceed if you not inited.
    /// </summary>
    public static bool IsInited {
		get {
			return isInited;
		}

        set
        {
            isInited = value;
        }
    }

    /// <summary>
    /// You will recieve this call when purchase Finished. It does not mean it was a successful, you have to check if product purchased Or Not
    /// </summary>
    /// <param name="purchase">google purchase information</param>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
	    UnlockProduct(purchase.SKU);
	}

    /// <summary>
    /// Call this function only to lock products in UI. Otherwise just restart the app.
    /// </summary>
    /// <param name="purchase">google purchase information</param>
    private static void OnProcessingPurchasedProductFailed(GooglePurchaseTemplate purchase) {
       LockProduct(purchase.SKU);
    }

    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {        
       // Do nothing for now
    }
	
	private static void OnProductPurchased(CEvent e) {
	    BillingResult result = e.data as BillingResult;
	    // A failed or cancelled purchase locks the product. The SaveManager flag is cleared and
	    // the event is raised with false.
	    if (result.isSuccess) {
	        OnProcessingPurchasedProduct(result.purchase);
            AnalyticsManager.BuyProduct(result.purchase.SKU);
	    }
	    else {
	        OnProcessingPurchasedProductFailed(result.purchase);
            AnalyticsManager.BuyProductFailed(result.purchase.SKU);
	        Debug.Log("Product Cousume Failed - " + result.response.ToString() + " " + result.message);
        }
		
	    Debug.Log("Purchased Response: " + result.response.ToString() + " " + result.message);
	}
		
	private static void OnProductConsumed(CEvent e) {
	    BillingResult result = e.data as BillingResult;
	    if (result.isSuccess) {
	        OnProcessingConsumeProduct(result.purchase);
	    }
	    else {
	        Debug.Log("Product Cousume Failed - " + result.response.ToString() + " " + result.message);
	    }
		
	    Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
	}
	
	private static void OnBillingConnected(CEvent e) {
	    BillingResult result = e.data as BillingResult;
		
		// Removed on the first callback whether or not setup succeeded, so it fires once. On
		// failure no product retrieval happens and IsInited stays false.
		AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);

        if (result.isSuccess) {
            // Added before the retrieval request so the result cannot be missed. The event name
            // must match the dispatched one exactly.
            AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
	    Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
    }

	/*
		You will receive this call back when store items are loaded
	*/
	private static void OnRetrieveProductsFinised(CEvent e) {
	    //this even is dispatched when the product descriptions are loaded and product information filled into the product templates 
	    BillingResult result = e.data as BillingResult;
        AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);

	    if (result.isSuccess)
	    {
	        UpdateStoreData();
	        // IsInited becomes true only after both setup and product retrieval have succeeded.
	        isInited = true;
	    }
	    else
	    {
	        Debug.Log("Connection Responce - " + result.response.ToString() + " " + result.message);
	    }
	}

    private static void UpdateStoreData() {
        foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.instance.inventory.products) {
            Debug.Log("Loaded product: " + p.title);
        }
		
		// The store inventory decides both flags on every load. A product not reported as
		// purchased is locked, overwriting any local unlock.
		bool grid5x5Unlocked = AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(Products.grid_5x5.ToString());
        bool removeAdsUnlocked = AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(Products.remove_ads.ToString());
		
		if (grid5x5Unlocked)
	    {
            Debug.Log("5x5 Grid Unlocked!");
            UnlockGrid5x5();
        }
        else
        {
            Debug.Log("5x5 Grid Locked!");
            LockGrid5x5();
        }
		
        if (removeAdsUnlocked) {
            Debug.Log("Remove Ads Grid Unlocked!");
            UnlockRemoveAds();
        } else {
            Debug.Log("Remove Ads Grid Locked!");
            LockRemoveAds();
        }
    }

    private static void UnlockProduct(string productID) {
        // Enum.Parse is case-sensitive and needs the SKU to equal a Products member name. Any
        // other SKU throws ArgumentException.
        Products product = (Products)Enum.Parse(typeof(Products), productID);
        switch (product) {
            case Products.grid_5x5:
                UnlockGrid5x5();
                break;
            case Products.remove_ads:
                UnlockRemoveAds();
                break;
        }
    }
	
	private static void LockProduct(string productID) {
        Products product = (Products)Enum.Parse(typeof(Products), productID);
        switch (product) {
            case Products.grid_5x5:
                LockGrid5x5();
                break;
			case Products.remove_ads:
                LockRemoveAds();
                break;
        }
    }

    private static void UnlockGrid5x5() {
        Debug.Log("5x5 Grid Unlocked!");

        // The flag is saved before the event is raised, so handlers that read SaveManager already
        // see the new state.
        SaveManager.Instance.Enable5x5Grid();

        if (ProductGrid5x5Updated != null)
        {
            ProductGrid5x5Updated(true);
        }
    }

    private static void UnlockRemoveAds() {
        Debug.Log("Remove Ads Unlocked!");

        SaveManager.Instance.EnableRemoveAds();

        if (ProductRemoveAdsUpdated != null)
        {
            ProductRemoveAdsUpdated(true);
        }
    }

    private static void LockGrid5x5() {		
		SaveManager.Instance.Disable5x5Grid();

        if (ProductGrid5x5Updated != null)
        {
            ProductGrid5x5Updated(false);
        }
    }

    private static void LockRemoveAds() {	
		SaveManager.Instance.DisableRemoveAds();

        if (ProductRemoveAdsUpdated != null) {
            ProductRemoveAdsUpdated(false);
        }
    }

    /// <summary>
    /// Member names double as store SKUs through ToString, so renaming one changes the SKU sent to
    /// the store.
    /// </summary>
    public enum Products
    {
        grid_5x5 = 0,
        remove_ads = 1,
    }
}
