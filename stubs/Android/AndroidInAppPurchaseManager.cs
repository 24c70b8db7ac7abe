// Stand-in for the Android plugin's Play billing (AndroidInAppPurchaseManager, BillingResult,
// GooglePurchaseTemplate, AndroidInventory): a plain stand-in that never takes payment. Each call
// answers at once through the plugin's events: loadStore and retrieveProducDetails succeed (response 0);
// purchase answers unpaid (response 3, Billing Unavailable) and consume answers not owned (response 8);
// the inventory owns nothing.
using UnityEngine;

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager>
{
	public const string ON_PRODUCT_PURCHASED = "on_product_purchased";
	public const string ON_PRODUCT_CONSUMED = "on_product_consumed";
	private const string ON_BILLING_SETUP_FINISHED = "on_billing_setup_finished";
	private const string ON_RETRIEVE_PRODUC_FINISHED = "on_retrieve_produc_finished";

	private AndroidInventory _inventory = new AndroidInventory();

	public AndroidInventory inventory { get { return _inventory; } }

	public void addProduct(string SKU)
	{
	}

	public void loadStore(string base64EncodedPublicKey)
	{
		dispatch(ON_BILLING_SETUP_FINISHED, new BillingResult(0, "Setup successful.", null));
	}

	public void retrieveProducDetails()
	{
		dispatch(ON_RETRIEVE_PRODUC_FINISHED, new BillingResult(0, "Inventory refresh successful.", null));
	}

	public void purchase(string SKU)
	{
		dispatch(ON_PRODUCT_PURCHASED, new BillingResult(3, "Billing Unavailable", new GooglePurchaseTemplate(SKU)));
	}

	public void consume(string SKU)
	{
		dispatch(ON_PRODUCT_CONSUMED, new BillingResult(8, "Item not owned", new GooglePurchaseTemplate(SKU)));
	}
}

public class AndroidInventory
{
	public bool IsProductPurchased(string SKU)
	{
		return false;
	}
}

public class BillingResult
{
	private int _response;
	private string _message;
	private GooglePurchaseTemplate _purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
	{
		_response = response;
		_message = message;
		_purchase = purchase;
	}

	public int response { get { return _response; } }
	public string message { get { return _message; } }
	public GooglePurchaseTemplate purchase { get { return _purchase; } }
	public bool isSuccess { get { return _response == 0; } }
}

public class GooglePurchaseTemplate
{
	public string SKU;

	public GooglePurchaseTemplate(string SKU)
	{
		this.SKU = SKU;
	}
}
