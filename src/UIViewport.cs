using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	// The source camera allows you to choose which camera's viewport will be used to regulate the size of this camera's viewport.
	public Camera sourceCamera;

	// Allows you to match the top-left corner of the screen with another object in the scene, rather than using fixed coodinates.
	public Transform topLeft;

	// Allows you to match the bottom-right corner of the screen with another object in the scene, rather than using fixed coodinates.
	public Transform bottomRight;

	Camera mCam;
	public float fullSize = 1f;

	void Start ()
	{
		mCam = camera;
    
		// If the source camera is not specified, assume the main camera
		if (sourceCamera == null)
      sourceCamera = Camera.main;
	}

	// Adjust the camera's viewport rectangle
	void LateUpdate ()
	{
		// Both markers are needed. Otherwise the viewport keeps its current rect and size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen points divided by screen size give normalized viewport coordinates. The y
			// origin comes from bottomRight because screen y grows upward. For example, tl.x of
			// 100 on an 800-wide screen gives x = 0.125.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Orthographic size scales with the viewport's height fraction, so fullSize 5 with a
			// height of 0.5 gives 2.5.
			float full = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != full) mCam.orthographicSize = full;
		}
	}
}
