/*
 * Fades a sprite out over lifetime seconds and then destroys it, keeping the attached particle
 * object only half the time and only if the sprite is visible at start.
 */
using UnityEngine;
using System.Collections;

public class Decal : MonoBehaviour {
    [Range(0,8)]
    public float lifetime = 8; 
    public GameObject particles;
    void Start() {
        
        if( Random.Range(0f,1f) > 0.5f ) {
            Destroy(particles);
            particles = null;
        } else {
            if( !GetComponent<SpriteRenderer>().isVisible ) {
                Destroy(particles);
                particles = null;
            }
        }

        StartCoroutine(FadeAwayAndDie());
    }

    IEnumerator FadeAwayAndDie() {
        float t = 0;
        while(t < lifetime) {
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            Color c = renderer.color;
            c.a = 1 - (t/lifetime);
            renderer.color = c;
            yield return new WaitForFixedUpdate();
            // The loop waits for physics ticks, so time advances by the fixed step; alpha falls
            // linearly from 1 to 0.
            t += Time.fixedDeltaTime;
        }

        if( particles != null ) {
            // Surviving particles stop emitting and move to this object's parent, so they outlive
            // the decal's destruction.
            particles.GetComponent<ParticleSystem>().emissionRate = 0;
            particles.transform.parent = transform.parent;
        }

        Destroy(this.gameObject);
    }

    void Update () {
    }
}
