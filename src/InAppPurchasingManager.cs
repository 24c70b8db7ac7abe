/*
 * Connects the Play billing plugin to the game's store. Init registers the three scrap packs and
 * the hat ids, subscribes to purchase, consume and setup events, and loads the store with the nine
 * key parts joined. A successful setup requests product details; when that succeeds, owned scrap
 * packs are consumed and isInited turns true. Scrap is credited and saved on the consume callback,
 * and every other purchased id goes to PurchaseUnlocker.
 */
using UnionAssets.FLE;
using UnityEngine;

public class InAppPurchasingManager : MonoBehaviour
{
	public const string SCRAP_SMALL = "buy_scrap_1";
	public const string SCRAP_MEDIUM = "buy_scrap_2";
	public const string SCRAP_LARGE = "buy_scrap_4";
	public const string base64EncodedPublicKey = "YOUR_PUBLIC_KEY_PART_0";
	public const string base64EncodedPublicKey1 = "YOUR_PUBLIC_KEY_PART_1";
	public const string base64EncodedPublicKey2 = "YOUR_PUBLIC_KEY_PART_2";
	public const string base64EncodedPublicKey3 = "YOUR_PUBLIC_KEY_PART_3";
	public const string base64EncodedPublicKey4 = "YOUR_PUBLIC_KEY_PART_4";
	public const string base64EncodedPublicKey5 = "YOUR_PUBLIC_KEY_PART_5";
	public const string base64EncodedPublicKey6 = "YOUR_PUBLIC_KEY_PART_6";
	public const string base64EncodedPublicKey7 = "YOUR_PUBLIC_KEY_PART_7";
	public const string base64EncodedPublicKey8 = "YOUR_PUBLIC_KEY_PART_8";
	/// <summary>
	/// Set only after both billing setup and product-details retrieval succeed, and never reset.
	/// </summary>
	private static bool _isInited = false;
	/// <summary>
	/// Non-consumable ids registered in Init; any purchased id other than the three scrap ids is
	/// passed to PurchaseUnlocker.
	/// </summary>
	public static readonly string[] HAT_BUY_IDS = new string[]
	{
		"buy_hat_baseball",
		"buy_hat_space",
		"buy_hat_clown",
		"buy_hat_cowboy",
		"buy_hat_mowhawk",
		"buy_hat_monocle",
		"buy_hat_pirate",
		"buy_hat_robot",
		"buy_hat_viking",
		"buy_hat_nightvision",
		"buy_hat_cloak",
		"buy_hat_pumpkin"
	};

	public static bool isInited
	{
		get
		{
			return _isInited;
		}
	}

	public static void Init()
	{
		Singletone<AndroidInAppPurchaseManager>.instance.addProduct(SCRAP_SMALL);
		Singletone<AndroidInAppPurchaseManager>.instance.addProduct(SCRAP_MEDIUM);
		Singletone<AndroidInAppPurchaseManager>.instance.addProduct(SCRAP_LARGE);
		for (int i = 0; i < HAT_BUY_IDS.Length; i++)
		{
			Singletone<AndroidInAppPurchaseManager>.instance.addProduct(HAT_BUY_IDS[i]);
		}
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		// The key is all nine parts concatenated in numeric order, so the order of the terms
		// matters.
		Singletone<AndroidInAppPurchaseManager>.instance.loadStore(base64EncodedPublicKey + base64EncodedPublicKey1 + base64EncodedPublicKey2 + base64EncodedPublicKey3 + base64EncodedPublicKey4 + base64EncodedPublicKey5 + base64EncodedPublicKey6 + base64EncodedPublicKey7 + base64EncodedPublicKey8);
	}

	/// <summary>
	/// purchase and consume only forward to the plugin; their results arrive later through
	/// OnProductPurchased and OnProductConsumed.
	/// </summary>
	public static void purchase(string SKU)
	{
		Singletone<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	public static void consume(string SKU)
	{
		Singletone<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	/// <summary>
	/// Scrap packs are consumed as soon as they are bought, and their scrap is credited only when
	/// the consume succeeds. Hats and all other ids are unlocked directly.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		switch (purchase.SKU)
		{
		case "buy_scrap_1":
			consume("buy_scrap_1");
			break;
		case "buy_scrap_2":
			consume("buy_scrap_2");
			break;
		case "buy_scrap_4":
			consume("buy_scrap_4");
			break;
		default:
			MonoSingleton<PurchaseUnlocker>.instance.UnlockPurchase(purchase.SKU);
			break;
		}
	}

	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		switch (purchase.SKU)
		{
		case "buy_scrap_1":
			// Credits per pack are 250 small, 1000 medium and 2500 large; for example, buy_scrap_4
			// on 100 scrap leaves 2600.
			Singleton<GlobalData>.Instance.CurrentScrap += 250;
			MonoSingleton<PurchaseUnlocker>.instance.ShowScrap(250);
			break;
		case "buy_scrap_2":
			Singleton<GlobalData>.Instance.CurrentScrap += 1000;
			MonoSingleton<PurchaseUnlocker>.instance.ShowScrap(1000);
			break;
		case "buy_scrap_4":
			Singleton<GlobalData>.Instance.CurrentScrap += 2500;
			MonoSingleton<PurchaseUnlocker>.instance.ShowScrap(2500);
			break;
		}
		// Saves after every successful consume, including ids that added no scrap.
		Singleton<GlobalData>.Instance.SaveEquipment();
	}

	private static void OnProductPurchased(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		if (billingResult.isSuccess)
		{
			OnProcessingPurchasedProduct(billingResult.purchase);
		}
		else if (billingResult.response != -1005)
		{
			AndroidMessage.Create("Product Purchase Failed", billingResult.response + " " + billingResult.message);
		}
	}

	private static void OnProductConsumed(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		if (billingResult.isSuccess)
		{
			OnProcessingConsumeProduct(billingResult.purchase);
		}
		else if (billingResult.response != -1005)
		{
			AndroidMessage.Create("Product Cousume Failed", billingResult.response + " " + billingResult.message);
		}
	}

	private static void OnBillingConnected(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		// The setup listener removes itself before handling the result, so it acts on only one
		// setup event.
		Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if (billingResult.isSuccess)
		{
			// The details listener is added just before the request and removes itself when the
			// retrieval finishes.
			Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
			Singletone<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		}
		else
		{
			AndroidMessage.Create("Connection Responce", billingResult.response + " " + billingResult.message);
		}
	}

	private static void OnRetriveProductsFinised(CEvent e)
	{
		BillingResult billingResult = e.data as BillingResult;
		Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		if (billingResult.isSuccess)
		{
			UpdateStoreData();
			_isInited = true;
		}
		else
		{
			AndroidMessage.Create("Connection Responce", billingResult.response + " " + billingResult.message);
		}
	}

	/// <summary>
	/// Packs the inventory still lists as purchased are consumed now, and each consume then credits
	/// its scrap through OnProductConsumed.
	/// </summary>
	private static void UpdateStoreData()
	{
		if (Singletone<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("buy_scrap_1"))
		{
			consume("buy_scrap_1");
		}
		if (Singletone<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("buy_scrap_2"))
		{
			consume("buy_scrap_2");
		}
		if (Singletone<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("buy_scrap_4"))
		{
			consume("buy_scrap_4");
		}
	}
}
