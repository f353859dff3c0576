/*
 * Moves a projectile in a straight line at a randomly perturbed velocity, turning it along its
 * path, and resolves its first trigger contact. Hitting the player ends the game, while hitting
 * anything else during a round scores a point. Effects depend on the distance to the player, and
 * then the missile destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour {

    public Vector2 velocity;
    public float velocityXrandom = 1;
    public float velocityYrandom = 0.5f;
    public GameObject SpawnOnHit;
    public GameObject SpawnOnHit2;
    public Transform hitPoint;
    public AudioClip sound;
    
    void Start () {
        velocity.x += Random.Range(-velocityXrandom, velocityXrandom );
        velocity.y += Random.Range(-velocityYrandom, velocityYrandom );
    }
    
	void FixedUpdate () {
        transform.position += (Vector3)velocity * Time.fixedDeltaTime;
        float angle = Mathf.Atan2(velocity.y, velocity.x);
        // Adding 90 degrees to the travel angle points the object's local negative y axis along
        // the direction of motion.
        transform.rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg + 90, Vector3.forward);
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
	    float dist = 0;
	    if( Game.player != null ) {
	        dist = Vector3.Distance(transform.position, Game.player.transform.position);
	    }
	    if( coll.tag == "Player" ) {
	        Game.player.BroadcastMessage("OnKill", SendMessageOptions.DontRequireReceiver);
	        coll.gameObject.SetActive(false);
	        Game.ShakeCamera(1.5f, 0.15f);
            Game.GameOver();
	    } else {
	        if ( !Game.isOver ) {
                Game.money += 1;
                if( dist < 1.5f ) {
                    // Shake duration shrinks and radius grows with distance: at dist 1 the shake
                    // lasts about 0.93 seconds with radius 0.05.
                    Game.ShakeCamera(1 - Mathf.Clamp01(dist/15.0f), dist/20.0f);
                }
            }
	    }
	    if( dist < 3.25f ) {
	        
            GameObject go = (GameObject) Instantiate(SpawnOnHit, transform.position, Quaternion.identity);
            go.transform.localScale = Vector3.one * Random.Range(4, 7);
        }
	    if( coll.tag != "Player" ) {
	        Instantiate(SpawnOnHit2, hitPoint.position, Quaternion.identity);
        }



        Destroy(this.gameObject);
	}
}
