/*
 * Destroys its object as soon as the attached AudioSource stops playing, so one-shot sounds remove
 * themselves.
 */
using UnityEngine;

public class PlayOnceAudioSource : MonoBehaviour {

    void Start () {

    }
    
	void Update () {
	    AudioSource aud = GetComponent<AudioSource>();
	    if( aud.isPlaying == false ) {
	        Destroy(this.gameObject);
	    }
	}
}
