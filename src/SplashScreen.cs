using UnityEngine;

public class SplashScreen : MonoBehaviour 
{
	public void StartGame()
	{
		// "Gameplay" must match a scene included in the build.
		Application.LoadLevel("Gameplay");
		Destroy(gameObject);
	}
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
