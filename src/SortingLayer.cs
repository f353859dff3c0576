/*
 * Puts the attached trail renderer into the named sorting layer at order -1, behind default-order
 * renderers in that layer.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {
    public string name;
    
	void Start () {
	    GetComponent<TrailRenderer>().sortingLayerName = name;
        GetComponent<TrailRenderer>().sortingOrder = -1;
    }
    
	void Update () {
	}
}
