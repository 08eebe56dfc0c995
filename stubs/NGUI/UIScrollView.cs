// Stand-in for the NGUI plug-in: UIScrollView, moves a clipped panel over its content.
// Moving the content by d moves the panel's transform by d and its clip offset by -d, as the plug-in does.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public float scrollWheelFactor = 0.25f;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;
	Bounds mBounds;
	bool mCalculatedBounds;
	bool mPressed;
	bool mDragStarted;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public bool isDragging { get { return mPressed && mDragStarted; } }
	bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	// Bounds of the content's widgets in this object's local space.
	public Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds) { mCalculatedBounds = true; mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
			return mBounds;
		}
	}

	public void InvalidateBounds() { mCalculatedBounds = false; }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
		UpdateScrollbars(false);
	}

	// The visible rectangle in local space: x, y centre; z, w size.
	Vector4 View()
	{
		UIPanel p = panel;
		if (p == null) return new Vector4(0f, 0f, 0f, 0f);
		Vector4 r = p.finalClipRegion;
		Vector2 s = p.GetViewSize();
		return new Vector4(r.x, r.y, s.x, s.y);
	}

	// Scrolls so that the view sits at (x, y) of its range: 0,0 is top-left, 1,1 bottom-right.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		Vector4 v = View();
		if (b.size.x == 0f && b.size.y == 0f) return;
		float hx = v.z * 0.5f, hy = v.w * 0.5f;
		float tx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float ty = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 d = new Vector3(canMoveHorizontally ? v.x - tx : 0f, canMoveVertically ? v.y - ty : 0f, 0f);
		transform.localPosition += d;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - d.x, p.clipOffset.y - d.y);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	// Back to the start that contentPivot names (top-left by default).
	public void ResetPosition()
	{
		InvalidateBounds();
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	// Current position in the range, as SetDragAmount takes it.
	Vector2 DragAmount()
	{
		Bounds b = bounds;
		Vector4 v = View();
		float rx = b.size.x - v.z, ry = b.size.y - v.w;
		float x = rx > 0f ? (v.x - v.z * 0.5f - b.min.x) / rx : 0f;
		float y = ry > 0f ? (b.max.y - (v.y + v.w * 0.5f)) / ry : 0f;
		return new Vector2(x, y);
	}

	// Pulls the content back inside the view if it went past an end.
	public bool RestrictWithinBounds(bool instant)
	{
		if (!restrictWithinPanel) return false;
		Vector2 a = DragAmount();
		Vector2 c = new Vector2(Mathf.Clamp01(a.x), Mathf.Clamp01(a.y));
		if (c == a) return false;
		SetDragAmount(c.x, c.y, true);
		return true;
	}

	public void UpdatePosition() { InvalidateBounds(); RestrictWithinBounds(true); UpdateScrollbars(false); }

	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (recalculateBounds) InvalidateBounds();
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 v = View();
		Vector2 a = DragAmount();
		if (horizontalScrollBar != null) SetBar(horizontalScrollBar, a.x, v.z, b.size.x);
		if (verticalScrollBar != null) SetBar(verticalScrollBar, a.y, v.w, b.size.y);
	}

	static void SetBar(UIProgressBar bar, float value, float view, float content)
	{
		bar.value = Mathf.Clamp01(value);
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = content > 0f ? Mathf.Clamp01(view / content) : 1f;
	}

	// Makes the clip rectangle the size of a widget on this object, if there is one, then settles the content.
	public void FitPanel()
	{
		UIWidget w = GetComponent<UIWidget>();
		UIPanel p = panel;
		if (w != null && p != null) p.baseClipRegion = new Vector4(p.baseClipRegion.x, p.baseClipRegion.y, w.width, w.height);
		UpdatePosition();
	}

	public void ResizePanel() { FitPanel(); }

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	// A press (or letting go) stops any drag; letting go pulls the content back inside its bounds.
	public void Press(bool pressed)
	{
		mPressed = pressed;
		mDragStarted = false;
		DisableSpring();
		if (!pressed) RestrictWithinBounds(false);
	}

	public void Drag(Vector2 delta)
	{
		if (!mPressed) return;
		mDragStarted = true;
		MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
	}

	// The mouse wheel moves the content by a share of the view.
	public void Scroll(float delta)
	{
		if (delta == 0f) return;
		Vector4 v = View();
		float d = delta * scrollWheelFactor;
		MoveRelative(new Vector3(movement == Movement.Horizontal ? d * v.z : 0f, movement != Movement.Horizontal ? -d * v.w : 0f, 0f));
		RestrictWithinBounds(true);
	}
}
