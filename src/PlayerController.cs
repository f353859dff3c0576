/*
 * Moves the player left or right at moveSpeed once the game has started and reverses direction on
 * each mouse click. It spawns death effects when it receives OnKill.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    
    public bool direction = false;
    public float moveSpeed = 1;
    public GameObject deathFX;
    public GameObject deathMark;
    
    void Start () {

    }
    
    void Update () {
        if( Input.GetMouseButtonDown(0) ) {
            // Input is read in Update because a button-down event lasts only one frame and
            // FixedUpdate can miss it.
            direction = !direction;
        }        
    }
    
	void FixedUpdate () {
	    if( !Game.isStarted ) {
	        return;
	    }
	    Vector3 dir = new Vector3(moveSpeed,0f,0f) * Time.fixedDeltaTime;
	    
	    if( !direction ) {
	        dir = -dir;
	    }
	    Animator animator = GetComponent<Animator>();
	    if( animator != null ) {
            animator.SetBool("IsGameStarted", Game.isStarted);
	    }
	    
        transform.position = transform.position + dir;
	}
	
	void OnKill() {
	    if( deathFX != null ) {
	        Instantiate(deathFX, transform.position, Quaternion.identity);
	    }
	    if( deathMark != null ) {
	        Instantiate(deathMark, transform.position, Quaternion.identity);
	    }
	}
}
