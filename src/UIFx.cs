/*
 * Has empty Start and Update methods and does nothing at runtime.
 */
using UnityEngine;

public class UIFx : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
