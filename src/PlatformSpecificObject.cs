/*
 * Component with empty Start and Update methods, so it does no work.
 */
using UnityEngine;

public class PlatformSpecificObject : MonoBehaviour {

	void Start () 
	{

	}

	void Update () 
	{
		
	}
}
