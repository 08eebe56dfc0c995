// Stand-in for the NGUI plug-in: UICamera, the input side of NGUI: what was last touched, and the list of UI cameras.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// One pointer (the mouse or a finger) and what it is doing.
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
	}

	public static readonly List<UICamera> list = new List<UICamera>();

	public static Vector3 lastWorldPosition = Vector3.zero;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); ListSort(); }
	void OnDisable() { list.Remove(this); }

	// Keeps the UI cameras ordered by depth, the deepest first, as the input side asks them in that order.
	public void ListSort()
	{
		list.RemoveAll(c => c == null);
		list.Sort((a, b) =>
		{
			float da = a.cachedCamera != null ? a.cachedCamera.depth : 0f, db = b.cachedCamera != null ? b.cachedCamera.depth : 0f;
			return db.CompareTo(da);
		});
	}
}
