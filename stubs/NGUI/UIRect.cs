// Stand-in for the NGUI plug-in: UIRect, the base of widgets and panels (alpha and edge anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One edge anchor: the edge follows a point of the target (relative 0..1 across it) plus a pixel offset.
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public Transform cachedTransform { get { return transform; } }

	public bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

	// Anchors all four edges to the target, keeping the rect where it is now.
	public void SetAnchor(Transform t)
	{
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
		if (t != null) CaptureOffsets();
		UpdateAnchors();
	}

	public virtual void UpdateAnchors() { OnAnchor(); }

	protected virtual void CaptureOffsets() { }
	protected virtual void OnAnchor() { }
}
