/*
 * Fits this camera's viewport to the screen box between topLeft and bottomRight as seen by
 * sourceCamera. It also sets the orthographic size to fullSize times the box's height fraction.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start ()
	{
		mCam = camera;

		// Uses the main camera when no source camera is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Example: corners at screen x 100 and 500 and y 600 and 200 on an 800 by 800 screen
			// give the rect (0.125, 0.25, 0.5, 0.5) and a size of 0.5 times fullSize.
			Rect rect = new Rect(	tl.x / Screen.width, br.y / Screen.height,
									(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
