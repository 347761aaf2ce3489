/*
 * Each late frame, projects topLeft and bottomRight through the source camera and fits this
 * camera's viewport to the box between them. Orthographic size is scaled by the box height. The
 * camera is turned off while topLeft is inactive.
 */
using UnityEngine;

/// <summary>
/// Viewport camera should be attached to a secondary camera. It will stretch it to fill the specified homography.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour {
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so p1 gives the bottom edge; for example, a 1000×800
				// screen with p0 (100,600) and p1 (500,200) gives x 0.1, y 0.25, width 0.4, height
				// 0.5.
				Rect rect = new Rect(p0.x / Screen.width, p1.y / Screen.height,
					(p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);

				// With fullSize 1 and height 0.5, the size is 0.5.
				float full = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != full) mCam.orthographicSize = full;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
