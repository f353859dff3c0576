/*
 * Shows AdMob banner and interstitial ads at game over unless GooglePlayServices.no_ads is
 * nonzero. Start subscribes to the plugin's interstitial-loaded event and to game start and end.
 * The first qualifying game over creates the banner and requests an interstitial. Once loaded, the
 * static flag lets a later game over show it, limited by a cooldown, after which another is
 * requested.
 */
using UnityEngine;

public class AdmobController : MonoBehaviour
{
	public string AD_UNIT_ID;
	public string AD_INTERSTITIAL_ID;

	public static bool CanShowInterstitial;

	/// <summary>
	/// Seconds between interstitials; Start sets the first deadline too, so none shows in the first
	/// 40 seconds.
	/// </summary>
	private float fullscreenAdCooldown = 40.0f;
	private float nextFullscreenAd;

	static AdMobPlugin admob;

	private bool is_active;

	void Start ()
	{
		nextFullscreenAd = Time.time + fullscreenAdCooldown;
	    	
		admob = this.GetComponent<AdMobPlugin>();

		AdMobPlugin.InterstitialLoaded += OnCanShowInterstitial;

		Game.OnGameOver += HandleOnGameOver;
		Game.OnGameStarted += HandleGameStarted;
	}

	void HandleGameStarted ()
	{
		admob.HideBanner();

		if (!CanShowInterstitial) {
			admob.HideBanner();
		}
	}

	void HandleOnGameOver ()
	{
		if (GooglePlayServices.no_ads != 0) return;

		// Only the first qualifying game over builds the banner and requests an interstitial here.
		if (!is_active)
		{
			admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SmartBanner, true, AD_INTERSTITIAL_ID, false);
			admob.RequestInterstitial();
			is_active = true;
		}

		if (CanShowInterstitial)
			ShowInterstitial();
	}

	public static void HideAds()
	{
		admob.HideBanner();
		admob.HideBanner();
	}

	void OnCanShowInterstitial ()
	{
		CanShowInterstitial = true;
	}

	void ShowInterstitial ()
	{
		// With a 40-second cooldown, an ad shown at time 100 blocks the next one until after time
		// 140.
		if (CanShowInterstitial && Time.time > nextFullscreenAd){
			AdMobPlugin.InterstitialLoaded -= OnCanShowInterstitial;
			CanShowInterstitial = false;

			admob.ShowInterstitial();
			nextFullscreenAd = Time.time + fullscreenAdCooldown;

			admob.CreateBanner("", AdMobPlugin.AdSize.SmartBanner, true, AD_INTERSTITIAL_ID, false);
			admob.RequestInterstitial();

			AdMobPlugin.InterstitialLoaded += OnCanShowInterstitial;
		}
	}

	void Update()
	{
	}
}
