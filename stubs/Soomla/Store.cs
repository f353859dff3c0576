// Stand-in for the Soomla store (billing service): keeps the assets and balances; the market answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store {
    public interface IStoreAssets {
        VirtualGood[] GetGoods();
    }

    public class PurchasableVirtualItem {
        public string ID;
    }

    public class VirtualGood : PurchasableVirtualItem { }

    public class LifetimeVG : VirtualGood {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) {
            ID = itemId;
        }
    }

    public class VirtualCurrency { }

    public class VirtualCurrencyPack { }

    public class VirtualCategory { }

    public class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType {
        public PurchaseWithMarket(MarketItem item) { }
    }

    public class MarketItem {
        public enum Consumable { NONCONSUMABLE }

        public MarketItem(string productId, Consumable consumable, double price) { }
    }

    public static class StoreEvents {
        public static Action OnSoomlaStoreInitialized;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
    }

    public static class SoomlaStore {
        internal static IStoreAssets assets;
        internal static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static void Initialize(IStoreAssets storeAssets) {
            assets = storeAssets;
            balances = storeAssets.GetGoods().ToDictionary(g => g.ID, g => 0);
            if (StoreEvents.OnSoomlaStoreInitialized != null) {
                StoreEvents.OnSoomlaStoreInitialized();
            }
        }
    }

    public static class StoreInventory {
        // The market's answer to a purchase: unpaid. Only code among the tests sets another.
        public static Func<string, bool> Market = id => false;

        public static int GetItemBalance(string id) {
            int balance;
            return SoomlaStore.balances.TryGetValue(id, out balance) ? balance : 0;
        }

        public static void BuyItem(string id) {
            if (!Market(id)) {
                Console.WriteLine("[store] " + id + " not paid");
                return;
            }
            SoomlaStore.balances[id] = 1;
            if (StoreEvents.OnItemPurchased != null) {
                StoreEvents.OnItemPurchased(SoomlaStore.assets.GetGoods().First(g => g.ID == id), "");
            }
        }
    }
}
