/*
 * Component whose Start and Update bodies are empty, so it does nothing.
 */
using UnityEngine;
using AnimationOrTween;

public class UIFadeIn : MonoBehaviour
{
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}
}
