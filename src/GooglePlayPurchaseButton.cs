/*
 * Shows a no-ads purchase button only while GooglePlayServices.no_ads equals 0, rechecking four
 * times a second. A click buys the no-ads item through the Soomla store.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;


public class GooglePlayPurchaseButton : MonoBehaviour {
    UISprite sprite;
    UIButton button;
    // Use this for initialization
    void Start() {
        this.button = GetComponent<UIButton>();
        this.sprite = GetComponent<UISprite>();
        StartCoroutine(CheckState());
        // no_ads starts at -1, so the button stays hidden until the store has reported a zero
        // balance.
        SetEnabled(false);
        EventDelegate.Add(button.onClick, DoPurchase);
    }
    
    void DoPurchase() {
        StoreInventory.BuyItem(GooglePlayStoreAssets.no_ads_id);
    }
    
    void SetEnabled(bool state) {
        button.enabled = state;
        sprite.enabled = state;
    }
    
    IEnumerator CheckState() {
        while(true) {
            SetEnabled( GooglePlayServices.no_ads == 0 );
            yield return new WaitForSeconds(0.25f);
        }
    }
    
	void Update () {
	
	}
}
