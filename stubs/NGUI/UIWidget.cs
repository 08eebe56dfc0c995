// Stand-in for the NGUI plug-in: UIWidget, a rectangle with size, pivot, depth and colour.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			// Sets the width even when the aspect ratio is based on height. NGUI's UIWidget leaves
			// the width unchanged in that case.
			mWidth = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth && aspectRatio > 0f) mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / aspectRatio), 2);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			// Likewise sets the height when the aspect ratio is based on width, which NGUI's
			// UIWidget does not.
			mHeight = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * aspectRatio), 2);
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Pivot as fractions of the size: (0,0) bottom-left, (1,1) top-right.
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	// The four corners in local space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 p = pivotOffset;
			float x0 = -p.x * mWidth, y0 = -p.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public virtual Texture mainTexture { get { return null; } set { } }
	public virtual Material material { get; set; }
	public virtual Shader shader { get; set; }

	// Gives the widget the rectangle whose bottom-left corner is (x, y) in the parent's space.
	public void SetRect(float x, float y, float width, float height)
	{
		Vector2 p = pivotOffset;
		mWidth = Mathf.Max(Mathf.RoundToInt(width), 2);
		mHeight = Mathf.Max(Mathf.RoundToInt(height), 2);
		transform.localPosition = new Vector3(x + p.x * width, y + p.y * height, transform.localPosition.z);
	}

	public void ResizeCollider() { NGUITools.UpdateWidgetCollider(gameObject); }

	public virtual void MakePixelPerfect()
	{
		// Rounds only the position. NGUI's UIWidget also resets the local scale to the signs of x
		// and y, with z set to 1.
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}

	// Edges of this widget (x: left, y: bottom, z: right, w: top) in the parent's space.
	Vector4 EdgesInParent()
	{
		Vector3 lp = transform.localPosition, s = transform.localScale;
		Vector2 p = pivotOffset;
		float l = lp.x - p.x * mWidth * s.x, b = lp.y - p.y * mHeight * s.y;
		return new Vector4(l, b, l + mWidth * s.x, b + mHeight * s.y);
	}

	// The span of the anchor target along one axis, in this widget's parent space.
	Vector2 TargetSpan(Transform target, bool horizontal)
	{
		Transform parent = transform.parent;
		UIWidget w = target.GetComponent<UIWidget>();
		Vector3[] c = w != null ? w.worldCorners : new Vector3[] { target.position, target.position, target.position, target.position };
		float min = float.MaxValue, max = float.MinValue;
		foreach (Vector3 wc in c)
		{
			Vector3 v = parent != null ? parent.InverseTransformPoint(wc) : wc;
			float a = horizontal ? v.x : v.y;
			if (a < min) min = a;
			if (a > max) max = a;
		}
		return new Vector2(min, max);
	}

	float EdgeOf(AnchorPoint a, bool horizontal)
	{
		Vector2 s = TargetSpan(a.target, horizontal);
		return Mathf.Lerp(s.x, s.y, a.relative) + a.absolute;
	}

	protected override void CaptureOffsets()
	{
		Vector4 e = EdgesInParent();
		if (leftAnchor.target != null) leftAnchor.absolute = Mathf.RoundToInt(e.x - (EdgeOf(leftAnchor, true) - leftAnchor.absolute));
		if (bottomAnchor.target != null) bottomAnchor.absolute = Mathf.RoundToInt(e.y - (EdgeOf(bottomAnchor, false) - bottomAnchor.absolute));
		if (rightAnchor.target != null) rightAnchor.absolute = Mathf.RoundToInt(e.z - (EdgeOf(rightAnchor, true) - rightAnchor.absolute));
		if (topAnchor.target != null) topAnchor.absolute = Mathf.RoundToInt(e.w - (EdgeOf(topAnchor, false) - topAnchor.absolute));
	}

	// Moves and resizes the widget so that each anchored edge sits where its anchor says.
	protected override void OnAnchor()
	{
		if (!isAnchored) return;
		Vector4 e = EdgesInParent();
		if (leftAnchor.target != null) e.x = EdgeOf(leftAnchor, true);
		if (bottomAnchor.target != null) e.y = EdgeOf(bottomAnchor, false);
		if (rightAnchor.target != null) e.z = EdgeOf(rightAnchor, true);
		if (topAnchor.target != null) e.w = EdgeOf(topAnchor, false);
		Vector3 s = transform.localScale, lp = transform.localPosition;
		float w = (e.z - e.x) / (s.x != 0f ? s.x : 1f), h = (e.w - e.y) / (s.y != 0f ? s.y : 1f);
		mWidth = Mathf.Max(Mathf.RoundToInt(w), 2);
		mHeight = Mathf.Max(Mathf.RoundToInt(h), 2);
		Vector2 p = pivotOffset;
		transform.localPosition = new Vector3(Mathf.Lerp(e.x, e.z, p.x), Mathf.Lerp(e.y, e.w, p.y), lp.z);
	}

	public void Update() { if (isAnchored) OnAnchor(); }
}
