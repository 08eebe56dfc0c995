using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	/// <summary>
	/// uGUIのScrollRectをNGUIのタッチで動かすもの. NGUI's UICamera sends OnDragStart, OnDrag and
	/// OnDragEnd to the object under the finger; the scroll itself or a UIDragRect on one of its items
	/// turns them into OnBeginDrag, OnDrag and OnEndDrag here.
	/// </summary>
	public class UIScrollRect : ScrollRect
	{
		/// <summary>
		/// True between OnBeginDrag and OnEndDrag.
		/// </summary>
		public bool dragging { get; private set; }

		protected override void OnEnable()
		{
			base.OnEnable();
			dragging = false;
		}

		public virtual void OnBeginDrag(UICamera.MouseOrTouch touch)
		{
			dragging = true;
			StopMovement();
		}

		/// <summary>
		/// Moves the content by the drag along the axes that scroll; the velocity left at the end
		/// of the drag is the last step per second.
		/// </summary>
		public virtual void OnDrag(UICamera.MouseOrTouch touch)
		{
			if (content == null) return;
			var delta = touch.delta;
			if (!horizontal) delta.x = 0;
			if (!vertical) delta.y = 0;
			content.anchoredPosition = content.anchoredPosition + delta;
			if (0 < Time.deltaTime)
			{
				velocity = delta / Time.deltaTime;
			}
		}

		public virtual void OnEndDrag(UICamera.MouseOrTouch touch)
		{
			dragging = false;
		}

		// NGUI messages sent to this object
		void OnDragStart()
		{
			OnBeginDrag(new UICamera.MouseOrTouch { current = gameObject, dragged = gameObject });
		}

		void OnDrag(Vector2 delta)
		{
			OnDrag(new UICamera.MouseOrTouch { delta = delta, current = gameObject, dragged = gameObject });
		}

		void OnDragEnd()
		{
			OnEndDrag(new UICamera.MouseOrTouch { current = gameObject, dragged = gameObject });
		}
	}
}
