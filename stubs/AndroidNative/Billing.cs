// Stand-in for the Android Native plug-in's Google Play billing (AndroidInAppPurchaseManager and
// its event/result types), written from the game's callers (InAppPurchaseManager). It answers
// unpaid: the store connects and loads the game's products, nothing is purchased, and a purchase
// ends unsuccessful. Only a test's own MarkPurchasedForTest call makes a product purchased.
// As in the plug-in, the manager is a DontDestroyOnLoad object made on first use, so a new run
// (EngineHost.Reset) starts with no listeners.
using System.Collections.Generic;
using UnionAssets.FLE;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("NA2048.Tests")]

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);

	public class CEvent
	{
		public readonly string name;
		public readonly object data;
		public CEvent(string name, object data) { this.name = name; this.data = data; }
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
}

public class BillingResult
{
	public readonly int response;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == 0; } }
}

public class AndroidInventory
{
	/// <summary>Purchases belong to the player, i.e. to the saved-data folder: kept across restarts.</summary>
	static readonly HashSet<string> purchased = new HashSet<string>();

	public readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	public bool IsProductPurchased(string SKU) { return purchased.Contains(Key(SKU)); }
	internal static void SetPurchased(string SKU, bool bought) { if (bought) purchased.Add(Key(SKU)); else purchased.Remove(Key(SKU)); }
	static string Key(string SKU) { return Application.persistentDataPath + "|" + SKU; }
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	static AndroidInAppPurchaseManager current;

	public static AndroidInAppPurchaseManager instance
	{
		get
		{
			if (current == null)
			{
				GameObject go = new GameObject("AndroidInAppPurchaseManager");
				DontDestroyOnLoad(go);
				current = go.AddComponent<AndroidInAppPurchaseManager>();
			}
			return current;
		}
	}

	public readonly AndroidInventory inventory = new AndroidInventory();
	readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();

	public void addEventListener(string eventName, DataEventHandlerFunction handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<DataEventHandlerFunction>();
		listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler)
	{
		if (listeners.ContainsKey(eventName))
			listeners[eventName].Remove(handler);
	}

	public void loadStore()
	{
		Debug.Log("Billing.loadStore: connected");
		Dispatch("on_billing_setup_finished", new BillingResult(0, "Setup successful."));
	}

	/// <summary>Loads the store's catalogue: the game's products (InAppPurchaseManager.Products).</summary>
	public void retrieveProducDetails()
	{
		Debug.Log("Billing.retrieveProducDetails: grid_5x5, remove_ads");
		inventory.products.Clear();
		inventory.products.Add(new GoogleProductTemplate { SKU = "grid_5x5", title = "5x5 Grid" });
		inventory.products.Add(new GoogleProductTemplate { SKU = "remove_ads", title = "Remove Ads" });
		Dispatch("on_retrieve_produc_finished", new BillingResult(0, "Inventory refresh done."));
	}

	public void purchase(string SKU)
	{
		Debug.Log("Billing.purchase: " + SKU + " (not paid)");
		Dispatch("on_product_purchased", new BillingResult(1, "User canceled.", new GooglePurchaseTemplate { SKU = SKU }));
	}

	public void consume(string SKU)
	{
		Debug.Log("Billing.consume: " + SKU);
		bool owned = inventory.IsProductPurchased(SKU);
		AndroidInventory.SetPurchased(SKU, false);
		Dispatch("on_product_consumed", owned ? new BillingResult(0, "Consumed.", new GooglePurchaseTemplate { SKU = SKU })
			: new BillingResult(8, "Item not owned.", new GooglePurchaseTemplate { SKU = SKU }));
	}

	/// <summary>TEST ONLY: the product counts as purchased for the current player (saved-data folder),
	/// also when the store loads after a restart, and the purchase event fires successful now, as a
	/// completed purchase would. Nothing in the game calls this.</summary>
	internal void MarkPurchasedForTest(string SKU)
	{
		AndroidInventory.SetPurchased(SKU, true);
		Dispatch("on_product_purchased", new BillingResult(0, "Purchase successful (test).", new GooglePurchaseTemplate { SKU = SKU }));
	}

	void Dispatch(string eventName, BillingResult result)
	{
		if (!listeners.ContainsKey(eventName))
			return;
		foreach (DataEventHandlerFunction handler in listeners[eventName].ToArray())
			handler(new CEvent(eventName, result));
	}
}
