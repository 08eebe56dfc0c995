// Stand-in for the NGUI plug-in: NGUITools, adding children and fitting colliders to widgets.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab placed under the parent with a reset local transform and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Makes the box collider on go cover its widget's rectangle.
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null) return;
		UIWidget w = go.GetComponent<UIWidget>();
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (w == null || box == null) return;
		Vector3[] c = w.localCorners;
		box.center = new Vector3((c[0].x + c[2].x) * 0.5f, (c[0].y + c[2].y) * 0.5f, box.center.z);
		box.size = new Vector3(c[2].x - c[0].x, c[2].y - c[0].y, box.size.z);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}
