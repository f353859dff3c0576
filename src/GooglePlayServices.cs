/*
 * Starts Google Play Games sign-in and the Soomla store, and publishes their state as two static
 * flags that the button scripts poll. is_auth is -1 while pending, 0 when failed or signed out,
 * and 1 when signed in. no_ads is -1 until known, otherwise the item's balance, and a completed
 * no-ads purchase sets it to 1 and hides ads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using Soomla.Store;

public class GooglePlayServices : MonoBehaviour {
    public static int is_auth = -1;
    public static int no_ads = -1;
    
	void Start () {
        GooglePlayGames.PlayGamesPlatform.Activate();
        Login();
        // Subscribing before Initialize puts the handler in place whenever initialization
        // completes.
        StoreEvents.OnSoomlaStoreInitialized += HandleStoreInitialization;
        SoomlaStore.Initialize(new GooglePlayStoreAssets());
        StoreEvents.OnItemPurchased += HandleOnItemPurchased;
    }
    
    void HandleOnItemPurchased (PurchasableVirtualItem item, string payload)
    {
        if( item.ID == GooglePlayStoreAssets.no_ads_id ) {
            GooglePlayServices.no_ads = 1;
            AdmobController.HideAds();
        }
    }
    
    void HandleStoreInitialization ()
    {
        GooglePlayServices.no_ads = StoreInventory.GetItemBalance(GooglePlayStoreAssets.no_ads_id);
    }
    
    public static void Login() {
        is_auth = -1;
        Social.localUser.Authenticate((bool status) => {
            is_auth = status ? 1 : 0;
        });
    }
    
    public static void Logout() {
        is_auth = 0;
        PlayGamesPlatform.Instance.SignOut();
    }

	void Update () {
	
	}
}
