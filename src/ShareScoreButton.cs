/*
 * DoShare builds an Android ACTION_SEND intent of type text/plain whose subject and text carry
 * Game.share_money. It starts the intent from Unity's current activity so another app can send the
 * text, then reports progress 100 on a share achievement.
 */
using UnityEngine;
using System;

public class ShareScoreButton : MonoBehaviour {
	
	static Action<bool> OnLogin;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void DoShare()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Yo");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "U MIRIN? " + Game.share_money + " https://app.example/share");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// Starting an activity needs an Activity context, which UnityPlayer exposes as its static
		// currentActivity field.
		currentActivity.Call ("startActivity", intentObject);
		Social.ReportProgress ("ACHIEVEMENT_ID_SHARE", 100, (bool status) => {
		});

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
