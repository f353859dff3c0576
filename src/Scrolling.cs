/*
 * Loops an object sideways: it moves from its start position across one Width in the direction of
 * Speed, then snaps back. A clone placed one Width behind fills the gap. Only an Active instance
 * spawns that clone, and each cycle copies the current Speed to it.
 */
using UnityEngine;
using System.Collections;

public class Scrolling : MonoBehaviour {

    [Range(-4,4)]
    public float Speed = 0;
    [Range(0, 360)]
    public float Width = 1;
    [Range(0, 30)]
    public float Height = 1;
    
    [HideInInspector]
    public bool Active = true;
    Vector3 Pivot;
    
    // Use this for initialization
    void Start () {
        Pivot = transform.position;
        StartCoroutine(ScrollCoroutine());
    }
    
    float BoundsLeft {
        get {
            return transform.position.x - this.Width / 2.0f;
        }
        set {}
    }
    
    float BoundsRight {
        get {
            return transform.position.x + this.Width / 2.0f;
        }
        set {}
    }
    
    void OnDrawGizmosSelected() {
        Gizmos.color = new Color(1.0f,0f,0f,0.25f);
        Gizmos.DrawCube(transform.position, new Vector3(this.Width, this.Height));
    }
    
    IEnumerator ScrollCoroutine() {
        GameObject second = null;
        if( this.Active ) {
            this.Active = false;
            // The clone sits on the side opposite the travel direction: with Speed -2 and Width 10
            // it is 10 units right of the pivot.
            second = (GameObject)Instantiate(this.gameObject, Pivot
                - new Vector3(this.Width*Mathf.Sign(this.Speed), 0), Quaternion.identity);
            second.GetComponent<Scrolling>().Active = false;
            if( second != null ) {
                second.GetComponent<Scrolling>().Speed = this.Speed;
            }
        }
        float t = 0;
        while( t < this.Width ) {
            transform.position =
                Pivot + new Vector3(t*Mathf.Sign(this.Speed), 0);
            if( second != null ) {
                second.GetComponent<Scrolling>().Speed = this.Speed;
            }
            yield return new WaitForEndOfFrame();
            t += Mathf.Abs(Speed * Time.deltaTime);
        }
        transform.position = Pivot;
        // Restarting the coroutine begins the next cycle; Active is now false, so no further clone
        // is made.
        StartCoroutine(ScrollCoroutine());
    }
}
