/*
 * Collectible coin, counted in the static Count while it exists. Player contact adds money and
 * plays a pickup effect that throws the coin, fades it out and then destroys it. At game over,
 * coins that are off-screen are removed.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {

	public static int Count;

	public GameObject poof;
	public GameObject shiny;

	public AudioClip pickup_sound;

	// Use this for initialization
	void Start () {
    	Count++;
    	Game.OnGameOver += HandleOnGameOver;
	}
	
	void HandleOnGameOver ()
	{
		Game.OnGameOver -= HandleOnGameOver;
		var spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null && !spriteRenderer.isVisible)
			Object.Destroy(gameObject); 
	}

	void Update () {
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		processCollision(collision.gameObject.collider2D);
    }
	
	void OnTriggerEnter2D(Collider2D target){
		processCollision(target);
	}

	void processCollision (Collider2D target) {
		if (target.tag == "Player") {
			// Integer Random.Range excludes its maximum, so each pickup adds 3 or 4.
			Game.money += 2 + Random.Range(1,3);
			StartCoroutine (PickupEffect());
		}
	}

	IEnumerator PickupEffect(){
		// Removing the collider first stops a further contact from paying again.
		Object.Destroy (collider2D);
		Object.Destroy (GetComponent<Animator>());

		rigidbody2D.velocity = Vector2.up * 7f + Random.insideUnitCircle * 5.5f;
		rigidbody2D.gravityScale = 2.5f;
		Object.Destroy (shiny);		
		SoundManager.PlaySound(pickup_sound,true,0.8f);

		var renderer = GetComponentInChildren<SpriteRenderer>();

		float t = 0f;
		while (t < 3.5f) {
			// Flash fades from 1 to 0 over the first 0.4 s; at t = 0.2 it is 0.5.
			renderer.material.SetFloat ("_FlashAmount", 1f - Mathf.Clamp01(t / 0.4f));

			var color = renderer.color;
			// Alpha drops 0.5 per second, so a coin starting at 1 is invisible after 2 s, before
			// the 3.5 s loop ends.
			color.a -= Time.deltaTime*.5f;
			renderer.color = color;

			yield return new WaitForEndOfFrame ();
			t += Time.deltaTime;
		}

		Kill ();
	}

	public void Kill(){
		Object.Destroy (gameObject);
		if (poof != null) {
			Object.Instantiate (poof, transform.position, Quaternion.identity);
		}
	}

	void OnDestroy () {
    	Count--;
    	// Also unsubscribed here because a coin can be destroyed before any game over fires.
    	Game.OnGameOver -= HandleOnGameOver;
	}

}
