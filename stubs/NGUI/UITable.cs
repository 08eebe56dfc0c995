// Stand-in for the NGUI plug-in: UITable, lays its children out in rows and columns sized by their widgets.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public delegate void OnReposition();

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	bool mReposition;

	public bool repositionNow { get { return mReposition; } set { mReposition = value; if (value) enabled = true; } }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		switch (sorting)
		{
			case Sorting.Alphabetic: list.Sort((a, b) => string.CompareOrdinal(a.name, b.name)); break;
			case Sorting.Horizontal: list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x)); break;
			case Sorting.Vertical: list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y)); break;
			case Sorting.Custom: if (onCustomSort != null) list.Sort(onCustomSort); break;
		}
		return list;
	}

	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int n = list.Count;
		int cols = columns > 0 ? columns : Mathf.Max(n, 1);
		int rows = (n + cols - 1) / cols;
		Bounds[] b = new Bounds[n];
		float[] w = new float[cols], h = new float[Mathf.Max(rows, 1)];
		for (int i = 0; i < n; i++)
		{
			Bounds bi = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i]);
			Vector3 s = list[i].localScale;
			bi.SetMinMax(Vector3.Scale(bi.min, s), Vector3.Scale(bi.max, s));
			b[i] = bi;
			w[i % cols] = Mathf.Max(w[i % cols], bi.size.x);
			h[i / cols] = Mathf.Max(h[i / cols], bi.size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < n; c++)
			{
				int i = r * cols + c;
				Transform t = list[i];
				float px = x + padding.x - b[i].min.x;
				float py = direction == Direction.Down ? -(y + padding.y) - b[i].max.y : y + padding.y - b[i].min.y;
				t.localPosition = new Vector3(px, py, t.localPosition.z);
				x += w[c] + padding.x * 2f;
			}
			y += h[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}

	/// <summary>
	/// Repositions on the first Update after the component is enabled, whether or not repositionNow
	/// was set, then disables itself; NGUI's UITable does this in LateUpdate and repositions there
	/// only when repositionNow is set.
	/// </summary>
	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}
}
