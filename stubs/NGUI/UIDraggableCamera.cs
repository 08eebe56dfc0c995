// Stand-in for the NGUI plug-in: UIDraggableCamera, a camera moved by drags and kept over the widgets of rootForBounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	// How much a drag moves the camera on each axis; 0 locks the axis.
	public Vector2 scale = Vector2.one;
	public float scrollWheelFactor = 0f;

	Camera mCam;

	Camera cam { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	public void Press(bool isPressed)
	{
		if (!isPressed) ConstrainToBounds(true);
	}

	public void Drag(Vector2 delta)
	{
		transform.localPosition += new Vector3(-delta.x * scale.x, -delta.y * scale.y, 0f);
	}

	public void Scroll(float delta)
	{
		if (delta == 0f || scrollWheelFactor == 0f) return;
		transform.localPosition += new Vector3(0f, delta * scrollWheelFactor * scale.y, 0f);
		ConstrainToBounds(true);
	}

	// Moves the camera back so its view stays over the content; short content is kept at its top-left.
	public bool ConstrainToBounds(bool immediate)
	{
		if (rootForBounds == null || cam == null) return false;
		Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
		float hh = cam.orthographicSize, hw = hh * cam.aspect;
		Vector3 p = transform.position, np = p;
		if (scale.x != 0f) np.x = b.size.x > hw * 2f ? Mathf.Clamp(p.x, b.min.x + hw, b.max.x - hw) : b.min.x + hw;
		if (scale.y != 0f) np.y = b.size.y > hh * 2f ? Mathf.Clamp(p.y, b.min.y + hh, b.max.y - hh) : b.max.y - hh;
		if (np == p) return false;
		transform.position = np;
		return true;
	}
}
