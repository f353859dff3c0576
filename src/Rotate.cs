/*
 * Spins its object about the z axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public float speed = 0;

	void Start () {
	}
	
	void Update () {
	    transform.Rotate(Vector3.forward, speed * Time.deltaTime);
	}
}
