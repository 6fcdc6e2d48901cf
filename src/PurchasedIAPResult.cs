/*
 * Pairs a purchased IAPItem with the store's extra string data and exposes named Android and iOS
 * fields from it. The store manager sets validated and purchaseSource as it processes the
 * purchase.
 */
using Core.IAP;
using System.Collections.Generic;

public class PurchasedIAPResult
{
	public IAPItem iapItem;
	public Dictionary<string, object> data;
	public bool validated;
	public string purchaseSource;

	public static PurchasedIAPResult Create(IAPItem iapItem, Dictionary<string, string> extra)
	{
		var result = new PurchasedIAPResult();
		result.iapItem = iapItem;
		result.data = new Dictionary<string, object>();
		result.validated = false;

		// Copies each entry of the extra map; a null map would throw on enumeration.
		foreach(var p in extra) {
			result.data[p.Key] = p.Value;
		}

		return result;
	}

	public string purchaseId 
	{
		get {
			// Always the Android order id, even on iOS, where the key is probably absent and the
			// default, an empty string, comes back.
			return this.androidOrderId;
		}
	}

	public string androidSignature { get { return this.getDataVal("signature", string.Empty); } }
	public string androidOrderId { get { return this.getDataVal("orderId", string.Empty); } }
	public string androidToken { get { return this.getDataVal("token", string.Empty); } }
	public string androidOrderJson { get { return this.getDataVal("originalJson", string.Empty); } }
	public string iOSTransactionId { get { return this.getDataVal("transactionIdentifier", string.Empty); } }
	public string iOSReceipt { get { return this.getDataVal("receiptBase64", string.Empty); } }

	public string getDataVal(string key, string defaultValue = "")
	{
		return DataFactoryHelper.GetDictionaryValue(this.data, key, defaultValue);
	}
}
