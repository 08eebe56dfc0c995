// Stand-in for the NGUI plug-in: UIWrapContent, reuses a few children as an endless list along the scroll view's axis.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	// When minIndex equals maxIndex the list has no ends.
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	UIScrollView mScroll;
	UIPanel mPanel;
	readonly List<Transform> mChildren = new List<Transform>();

	bool horizontal { get { return mScroll == null || mScroll.movement == UIScrollView.Movement.Horizontal; } }

	bool CacheScrollView()
	{
		mScroll = NGUITools.FindInParents<UIScrollView>(transform);
		mPanel = mScroll != null ? mScroll.panel : NGUITools.FindInParents<UIPanel>(transform);
		return mPanel != null;
	}

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
	}

	// Children added or shown after Start are taken in the next frame.
	protected virtual void Update()
	{
		int active = 0;
		foreach (Transform t in transform) if (t.gameObject.activeInHierarchy) active++;
		if (active != mChildren.Count || mChildren.Exists(t => t == null || t.parent != transform)) SortBasedOnScrollMovement();
		WrapContent();
	}

	// Orders the children by where they stand along the axis and lines them up one item apart.
	public void SortBasedOnScrollMovement()
	{
		CacheScrollView();
		mChildren.Clear();
		foreach (Transform t in transform) if (t.gameObject.activeInHierarchy) mChildren.Add(t);
		if (horizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	// Moves each child that fell more than half the strip away from the view's centre to the other end, and re-initializes it.
	public void WrapContent()
	{
		if (mChildren.Count == 0 || (mPanel == null && !CacheScrollView())) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 r = mPanel.finalClipRegion;
		Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(r.x, r.y, 0f));
		bool unbounded = minIndex == maxIndex;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			if (t == null) continue;
			Vector3 p = t.localPosition;
			float d = horizontal ? p.x - center.x : p.y - center.y;
			float shift = d < -extents ? extents * 2f : d > extents ? -extents * 2f : 0f;
			if (shift == 0f) continue;
			Vector3 np = horizontal ? new Vector3(p.x + shift, p.y, p.z) : new Vector3(p.x, p.y + shift, p.z);
			int real = horizontal ? Mathf.RoundToInt(np.x / itemSize) : Mathf.RoundToInt(-np.y / itemSize);
			if (!unbounded && (real < minIndex || real > maxIndex)) continue;
			t.localPosition = np;
			UpdateItem(t, i);
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int real = horizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(-item.localPosition.y / itemSize);
		onInitializeItem(item.gameObject, index, real);
	}
}
