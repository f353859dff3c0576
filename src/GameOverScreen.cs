/*
 * Plays the game-over sequence. Start turns the particles off and launches ShowScoresCR.
 * ShowScoresCR reports the score and achievements through Unity's Social API, fades the panel in
 * and slides the logo and score popup into place. It then starts AccScore, which runs alongside
 * the restart button's entrance, counts the score label up and, on a new best, saves
 * Game.best_money and grows the shiny effect. RestartGame runs DoRestart, which fades everything
 * out, then calls Game.Restart and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class GameOverScreen : MonoBehaviour
{
	public UISprite logo;
	public UILabel score_label;
	public UILabel best_score_label;
	public UISprite current_best_mark;
	public GameObject shiny;

	public UIButton btn_restart;
	
	public AudioClip score_sound;
	public AudioClip best_score_sound;

	public GameObject score_fx;

	public GameObject score_popup;
	
	public ParticleSystem particles;

	void Start()
	{
		// Particles stay off unless the run beats the best score, which is checked after the
		// entrance animation.
		particles.emissionRate = 0;
		
		StartCoroutine(ShowScoresCR());
	}
	
	IEnumerator ShowScoresCR()
	{
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(Game.money, "LEADERBOARD_ID",  ( bool status) => {
			});
		}
		
		// Game.best_money still holds the previous best here; AccScore overwrites it only after
		// counting, so every new-best check before that compares against the old value.
		if(Game.money > Game.best_money)
		{
			if(Social.localUser.authenticated)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_1", 1.0, ( bool status) => {
				});
				
				Social.ReportProgress("ACHIEVEMENT_ID_2", 1.0, ( bool status) => {
				});
				
				Social.ReportProgress("ACHIEVEMENT_ID_3", 1.0, ( bool status) => {
				});
			}
		}
		if(Game.money >= 500)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_500", 1.0, ( bool status) => {
			});
		}
		
		if(Game.money >= 1000)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_1000", 1.0, ( bool status) => {
			});
		}
		
		shiny.SetActive(false);
		current_best_mark.enabled = false;
		
		score_label.enabled = false;
		best_score_label.enabled = false;
		current_best_mark.enabled = false;
		
		btn_restart.gameObject.SetActive(false);
		
		GetComponent<UIPanel>().enabled = true;
		float t = 0;
		// Fade over 0.5 s with alpha = t/0.5, so t 0.25 gives 0.5; the loop exits just short of 1,
		// so alpha is set to 1 afterwards.
		while(t < 0.5f)
		{
			GetComponent<UIPanel>().alpha = t / 0.5f;
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		score_label.text = string.Empty;
		GetComponent<UIPanel>().alpha = 1.0f;
		GetComponent<UIPanel>().enabled = true;
		
		Vector3 l_pos = logo.transform.position;

		
		t = 0;
		while(t <= 0.2f)
		{
			
			// Slides from x = 1 at the root's height to the root position while fading in over 0.2
			// s.
			score_popup.transform.position = Vector3.Lerp(new Vector3(1, transform.root.position.y), transform.root.position, t / 0.2f);
			score_popup.GetComponent<UIWidget>().alpha = t/0.2f;
			logo.alpha = t / 0.2f;
			logo.transform.position = Vector3.Lerp(l_pos + Vector3.up, l_pos, t / 0.2f);
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		score_popup.transform.position = Vector3.Lerp(new Vector3(1, transform.root.position.y), transform.root.position, 1f);
		logo.transform.position = l_pos;
		logo.alpha = 1;
		score_popup.GetComponent<UIWidget>().alpha = 1;
		
		if(Game.money > Game.best_money)
		{
			particles.emissionRate = 15;
		}
		
		yield return new WaitForSeconds(0.2f);
		
		// Runs concurrently, so the button appears and slides in while the score is still
		// counting.
		StartCoroutine(AccScore());
		
		btn_restart.gameObject.SetActive(true);
		
		Vector3 r_pos = btn_restart.transform.position;
		
		t = 0;
		while(t < 0.2f)
		{
			
			btn_restart.transform.position = Vector3.Lerp(new Vector3(r_pos.x, r_pos.y-0.5f), r_pos , t / 0.2f);
			btn_restart.GetComponent<UIWidget>().alpha = t/0.2f;
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		btn_restart.transform.position = Vector3.Lerp(new Vector3(r_pos.x, r_pos.y-0.5f), r_pos , 1.0f);
		btn_restart.GetComponent<UIWidget>().alpha = 1;
	}
	
	IEnumerator AccScore()
	{
		score_label.enabled = true;
		best_score_label.enabled = true;
		
		// Both numbers are zero-padded to the longer length, e.g. score 1234 and best 87 give
		// width 4, so the best shows as 0087.
		int ml = Mathf.Max(Game.money.ToString().Length, Game.best_money.ToString().Length);
		best_score_label.text = "[b]"+Game.best_money.ToString("D" + ml)+"[/b]";

		int scr = 0;

		int parts = 6;

		do 
		{
			// Each tick adds a sixth of the score, at least 1: score 100 steps 16, 32 ... 96, 112,
			// and the display clamps the last value to 100. The do-while always shows one tick,
			// even for a score of 0.
			scr += Mathf.Clamp(Game.money/parts, 1, Game.money);
			score_label.text = "[b]"+Mathf.Clamp(scr, 0, Game.money).ToString("D" + ml)+"[/b]";
			
			if(Game.money > Game.best_money)
			{
				SoundManager.PlaySound(score_sound, true, 0.8f);
			}
			
			yield return new WaitForSeconds(0.06f);
		}
		while(scr < Game.money);
		
		// A score equal to the best plays no closing sound.
		if(Game.money < Game.best_money)
		{
			SoundManager.PlaySound(score_sound, true, 0.8f);
		}
		
		if(Game.money > Game.best_money)
		{
			SoundManager.PlaySound(best_score_sound, true, 0.8f);
			Instantiate(score_fx, score_label.transform.position, Quaternion.identity);
			current_best_mark.enabled = true;
			Game.best_money = Game.money;
			shiny.SetActive(true);
			Vector3 scale = shiny.transform.localScale;
			
			float t = 0;
			
			while(t < 0.5f)
			{
				// Grows the shiny effect from zero to its own scale over 0.5 s.
				shiny.transform.localScale = Vector3.Lerp(Vector3.zero, scale, t / 0.5f);
				yield return new WaitForEndOfFrame();
				t += Time.deltaTime;
			}
		}
	}
	
	void Update()
	{
		
	}
	
	IEnumerator DoRestart ()
	{
		Vector3 r_pos = btn_restart.transform.position;
		Vector3 l_pos = logo.transform.position;
		float t = 0;
		while(t < 0.2f)
		{
			// The exit mirrors the entrance: the popup leaves toward x = -1, the button drops one
			// unit, and the logo and panel fade over 0.2 s.
			score_popup.transform.position = Vector3.Lerp(transform.root.position, new Vector3(-1, transform.root.position.y), t / 0.2f);
			score_popup.GetComponent<UIWidget>().alpha = 1 - t/0.2f;

				
			btn_restart.transform.position = Vector3.Lerp(r_pos, new Vector3(r_pos.x, r_pos.y-1) , t / 0.2f);
			btn_restart.GetComponent<UIWidget>().alpha = 1 - t/0.2f;
			logo.alpha = 1 - t / 0.2f;
			logo.transform.position = Vector3.Lerp(l_pos, l_pos + Vector3.up, t / 0.2f);
			GetComponent<UIPanel>().alpha = 1 - t/0.2f;
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		score_popup.transform.position = Vector3.Lerp(transform.root.position, new Vector3(-1, transform.root.position.y), 1f);
		logo.transform.position = l_pos;
		btn_restart.transform.position = r_pos;
		
		Game.Restart();
		
		Destroy(gameObject);
	}

	/// <summary>
	/// Public entry point; the restart itself happens only after DoRestart's 0.2 s fade finishes.
	/// </summary>
	public void RestartGame()
	{
		StartCoroutine(DoRestart());
	}
}
