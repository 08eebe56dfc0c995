using UnityEngine;

namespace Nordatro.UI
{
	/// <summary>
	/// Put on an item inside a UIScrollRect: NGUI's drag messages on the item are passed on to the
	/// scroll, so dragging an item scrolls the list. The list sets uiScrollRect when it builds the item.
	/// </summary>
	public class UIDragRect : MonoBehaviour
	{
		public UIScrollRect uiScrollRect;

		void OnDragStart()
		{
			if (uiScrollRect != null) uiScrollRect.OnBeginDrag(new UICamera.MouseOrTouch { current = gameObject, dragged = gameObject });
		}

		void OnDrag(Vector2 delta)
		{
			if (uiScrollRect != null) uiScrollRect.OnDrag(new UICamera.MouseOrTouch { delta = delta, current = gameObject, dragged = gameObject });
		}

		void OnDragEnd()
		{
			if (uiScrollRect != null) uiScrollRect.OnEndDrag(new UICamera.MouseOrTouch { current = gameObject, dragged = gameObject });
		}
	}
}
