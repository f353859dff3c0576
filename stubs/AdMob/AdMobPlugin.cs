// Stand-in for the AdMob plug-in (ad service): shows and hides a banner, loads and shows interstitials.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {
    public enum AdSize { SmartBanner }

    public static event Action InterstitialLoaded;

    string interstitialUnit;
    bool bannerShown, interstitialReady;
    int readyFrame = -1;

    public void CreateBanner(string adUnitId, AdSize size, bool top, string interstitialId, bool isTesting) {
        interstitialUnit = interstitialId;
        bannerShown = true;
        Console.WriteLine("[ads] banner " + adUnitId + " shown");
    }

    public void HideBanner() {
        if (bannerShown) {
            Console.WriteLine("[ads] banner hidden");
        }
        bannerShown = false;
    }

    // The interstitial is ready on a later frame.
    public void RequestInterstitial() {
        readyFrame = Host.frame + 1;
    }

    void Update() {
        if (readyFrame >= 0 && Host.frame >= readyFrame) {
            readyFrame = -1;
            interstitialReady = true;
            if (InterstitialLoaded != null) {
                InterstitialLoaded();
            }
        }
    }

    public void ShowInterstitial() {
        if (interstitialReady) {
            interstitialReady = false;
            Console.WriteLine("[ads] interstitial " + interstitialUnit + " shown");
        }
    }
}
