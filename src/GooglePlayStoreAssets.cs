/*
 * Describes the store catalogue to Soomla: no currencies, packs or categories, and a single
 * lifetime good that removes ads.
 */
using Soomla;
using Soomla.Store;

public class GooglePlayStoreAssets : IStoreAssets {
    public int GetVersion() {
        return 1;
    }
    
    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{};
    }
    
    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { GetNOAds };
    }
    
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[] {};
    }
    
    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] {};
    }
    
    /// <summary>
    /// no_prod_ads_id is the market product id used for the purchase, while no_ads_id is the
    /// in-store item id that purchase and balance checks compare against.
    /// </summary>
    public static string no_prod_ads_id = "doomsday_no_ads";
    public static string no_ads_id = "doomsday_no_ads_id";
    
    public static LifetimeVG GetNOAds {
        get {
            // A new item object is built on each access; NONCONSUMABLE means the 0.99 purchase is
            // bought once and kept.
            return new LifetimeVG("No Ads", // name
                                "Remove ads permanently", // description
                                no_ads_id, // item id
                                new PurchaseWithMarket(new MarketItem(no_prod_ads_id, 
                                MarketItem.Consumable.NONCONSUMABLE, 0.99)));
        }
    }
}
