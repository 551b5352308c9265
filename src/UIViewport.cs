using UnityEngine;

/// <summary>
/// Attaching this script to the camera makes it possible to maintain the specified world rectangle. For example it can be
/// attached to the camera in scrolling games that show a lot of the world at once, and it will expand or squeeze the view as
/// screen size changes (9:16 vs 3:2, for example).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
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
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects start at the bottom-left, so y comes from the bottom-right corner.
			// Example: tl.x 100, br.x 500 on a 1000-pixel screen gives x 0.1, width 0.4.
			Rect cameraRect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scaling by the rect's height keeps world units per pixel matching the source camera.
			float size = fullSize * cameraRect.height;

			// Assigns only when a value changes.
			if (cameraRect != mCam.rect) mCam.rect = cameraRect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
