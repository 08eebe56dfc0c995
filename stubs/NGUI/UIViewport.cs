// Stand-in for the NGUI plug-in: UIViewport, fits this camera's screen rectangle to two corner objects seen by sourceCamera.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start() { mCam = GetComponent<Camera>(); if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate()
	{
		if (mCam == null || sourceCamera == null || topLeft == null || bottomRight == null) return;
		Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
		Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
		float sw = Screen.width, sh = Screen.height;
		if (sw <= 0f || sh <= 0f) return;
		Rect r = new Rect(tl.x / sw, br.y / sh, (br.x - tl.x) / sw, (tl.y - br.y) / sh);
		if (r.width <= 0f || r.height <= 0f) return;
		mCam.rect = r;
		mCam.orthographicSize = fullSize * r.height;
	}
}
