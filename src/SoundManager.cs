/*
 * Plays audio clips on fresh game objects and exposes the most recently started instance through
 * sounds, which is null until a Start has run.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioClip click;
    
    static SoundManager _instance;
    public static SoundManager sounds {
        get {
            return SoundManager._instance;
        }
    }
	// Use this for initialization
	void Start () {
        _instance = this;
	}
	
	public static void PlaySound(AudioClip sound, bool once = true, float vol = 0.8f) {
	    if( sound != null ) {
	        GameObject audioGo = new GameObject();
	        audioGo.transform.position = Vector3.zero;
	        AudioSource aud = audioGo.AddComponent<AudioSource>();
	        // One-shot sources get PlayOnceAudioSource, which destroys the object when playback
	        // ends; otherwise the object persists.
	        if( once ) {
	            audioGo.AddComponent<PlayOnceAudioSource>();
	        }
	        aud.volume = vol;
	        aud.clip = sound;
	        aud.Play();
	    }
	}
}
