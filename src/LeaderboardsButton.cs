using UnityEngine;
using System;

public class LeaderboardsButton : MonoBehaviour {
	
	static Action<bool> OnLogin;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void ShowLeaderboardUI()
	{
		// Signs in first if needed, and opens the board from the callback on success.
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate(( bool status) => {
				if(status)
				{
					Social.ShowLeaderboardUI();
				}
			});
		else
			Social.ShowLeaderboardUI();		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
