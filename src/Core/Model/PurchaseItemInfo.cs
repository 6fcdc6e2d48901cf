/*
 * Describes a purchasable item in one shape, built either from a gem reward priced in gems or from
 * an in-app purchase product priced in money. The currency field tells the two kinds apart.
 */
using Core.IAP;

namespace Core.Model {
    [System.Serializable]
    public class PurchaseItemInfo {
        public string id;
        public Currency currency;
        public enum Currency { Money, Gems, }

        public float price;
        public string title;
        public string description;
        public string imageName;
    }

    public class PurchaseItemInfoFactory {
        /// <summary>
        /// The reward id becomes the item id, and its gem cost becomes the price.
        /// </summary>
        public static PurchaseItemInfo FromGemReward(GemReward reward) {
            return new PurchaseItemInfo {
                id = reward.id,
                price = reward.gemCost,
                title = reward.title,
                description = reward.description,
                imageName = reward.imageName,
                currency = PurchaseItemInfo.Currency.Gems,
            };
        }

        public static PurchaseItemInfo FromIAPItem(IAPItem iap) {
            var p = new PurchaseItemInfo();
            // Uses the store product id as the item id; the currency is set to Money below.
            p.id = iap.productId;
            p.price = iap.price;
            p.title = iap.title;
            p.description = iap.description;
            p.imageName = iap.imageName;
            p.currency = PurchaseItemInfo.Currency.Money;
            return p;
        }
    }
}
