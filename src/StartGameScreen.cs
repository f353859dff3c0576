/*
 * Hides the title screen when the game begins. If Game.isStarted is already true it destroys
 * itself at once; otherwise it waits for Game.OnGameStarted. GameStart then moves the logo toward
 * two units above the root and the button down one unit while fading both, and destroys the screen
 * after 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class StartGameScreen : MonoBehaviour 
{
	public UISprite Logo;
	public UISprite StartButton;
	
	void Start()
	{
		if(Game.isStarted)
		{
			Destroy(gameObject);
		}
		else
		{
			Game.OnGameStarted += HandleOnGameStarted;
		}
	}

	void HandleOnGameStarted()
	{
		StartCoroutine(GameStart());
		// Unsubscribing keeps the event from running this handler again after the screen is gone.
		Game.OnGameStarted -= HandleOnGameStarted;
	}
	
	IEnumerator GameStart()
	{
		Vector3 r_pos = StartButton.transform.position;
		Vector3 l_pos = Logo.transform.position;
		float t = 0;
		while(t < 0.2f)
		{
			Logo.transform.position = Vector3.Lerp(l_pos, transform.root.position + Vector3.up*2.0f, t / 0.2f);
			Logo.GetComponent<UIWidget>().alpha = 1 - t/0.2f;
				
			StartButton.transform.position = Vector3.Lerp(r_pos, new Vector3(r_pos.x, r_pos.y-1) , t / 0.2f);
			StartButton.GetComponent<UIWidget>().alpha = 1 - t/0.2f;
			GetComponent<UIPanel>().alpha = 1 - t/0.2f;
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		StartButton.transform.position = r_pos;
		Destroy(gameObject);
	}
	
	void Update () 
	{
		
	}
}
