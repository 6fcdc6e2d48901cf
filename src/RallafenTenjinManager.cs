/*
 * Reports sessions, purchases and a fixed set of events to Tenjin. The instance is fetched by API
 * key on every access, and the app connects on Start and again whenever it resumes from pause.
 */
using UnityEngine;
using Core.IAP;

public class RallafenTenjinManager : MonoBehaviour {

	private const string API_KEY = "YOUR_TENJIN_API_KEY";

	static private BaseTenjin _tenjin { get { return Tenjin.getInstance (API_KEY); } }

	void Start() {
		_tenjin.Connect();
	}

	// Handles foreground
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			_tenjin.Connect();
		}
	}

	static public void SendPurchase(PurchasedIAPResult purchase) {
		IAPItem item = purchase.iapItem;
		// Sent in USD with quantity 1 and the item's price; the remaining arguments are null.
		_tenjin.Transaction (item.productId, "USD", 1, item.price, null, null, null);
	}

	static public void SendEvent(string ev, System.Collections.Generic.Dictionary<string, object> props) {
		System.Collections.Generic.List<string> sendablEvents = new System.Collections.Generic.List<string>() {
			"AdViewed", "GemsSpent", "GemsPurchased", "Tutorial_BossAppear", "Tutorial_LevelUp", "Tutorial_Finished"
		};

		if(string.IsNullOrEmpty(ev) || !sendablEvents.Contains(ev)) {
			return;
		}

		// Only GemsSpent and GemsPurchased read a value from props; other allowed events send "0",
		// so Tutorial_LevelUp goes out with the value 0.
		string val = "0";
		if (ev == "GemsSpent") {
			val = DataFactoryHelper.GetDictionaryValue (props, "NumGemsSpent", "0");
		} else if (ev == "GemsPurchased") {
			val = DataFactoryHelper.GetDictionaryValue (props, "Gems", "0");
		}
		SendEvent (ev, val);
	}

	static public void SendEvent(string ev, string val = null) {
		if (string.IsNullOrEmpty (val)) {
			_tenjin.SendEvent (ev);
		} else {
			_tenjin.SendEvent (ev, val);
		}
	}
}
