// Stand-in for the NGUI plug-in: UICenterOnChild, scrolls its scroll view so that one of its children sits in the middle.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	// NGUI recentres on its first frame too, so a callback set after the component was enabled still hears of the centred child.
	void Start() { if (transform.childCount > 0) Recenter(); }

	void OnEnable() { if (transform.childCount > 0) Recenter(); }

	Vector3 PanelCenter(UIPanel panel)
	{
		Vector3[] c = panel.worldCorners;
		return (c[0] + c[2]) * 0.5f;
	}

	// Centres on the active child nearest the middle of the view.
	public void Recenter()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
		if (mScrollView == null || mScrollView.panel == null) return;
		Vector3 center = PanelCenter(mScrollView.panel);
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min) { min = d; closest = t; }
		}
		CenterOn(closest);
	}

	// Moves the content at once so that target is in the middle, then reports it to onCenter and onFinished.
	public void CenterOn(Transform target)
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
		UIPanel panel = mScrollView != null ? mScrollView.panel : null;
		if (panel != null && target != null)
		{
			Transform pt = panel.transform;
			Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(PanelCenter(panel));
			if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			else if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
			offset.z = 0f;
			mScrollView.DisableSpring();
			mScrollView.MoveRelative(-offset);
		}
		mCenteredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}
}
