/*
 * Draws a translucent blue wire box in the editor, centred here and sized to the main camera's
 * pixel dimensions divided by 100.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelPerfectCamera : MonoBehaviour {
    
	void Start () {
	}
	
	void Update () {


    }

    void OnDrawGizmos() {
        Color color = Color.blue;
        color.a = 0.1f;
        Gizmos.color = color;
        Gizmos.DrawWireCube(this.transform.position, new Vector3(UnityEngine.Camera.main.pixelWidth/100.0f,UnityEngine.Camera.main.pixelHeight/100.0f));
    }
}
