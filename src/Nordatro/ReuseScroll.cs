/*
 * Recycles a fixed pool of itemCount row objects under the grid so that an NGUI scroll view can
 * show listCount entries. Setup builds the pool and sizes the content widget to ItemScale times
 * listCount. Each Update reads this object's anchored position and calls SetScrollPosition, which
 * moves rows that left the window from one end of listItems to the other and reports each row's
 * new data index through onUpdateItem. OnUpdateItem, subscribed in Setup, shows or hides each row
 * and records its index in updateItems so that Refresh can replay it. Reset changes the entry
 * count and flags a one-frame position correction.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Nordatro
{
	[RequireComponent(typeof(UIScrollView))]
	public class ReuseScroll : UnityEngine.EventSystems.UIBehaviour
	{
		[Serializable] public class OnItemPositionChange : UnityEvent<int,GameObject>{}

		[SerializeField]
		private int itemCount = 10;
		[SerializeField]
		private GameObject itemBase;

		[Space(10)]
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private UIWidget uiWidget;
		[SerializeField]
		private UIGrid uiGrid;
		[SerializeField]
		private OnItemPositionChange onUpdateItem = new OnItemPositionChange();

		private List<RectTransform> listItems = new List<RectTransform>();
		[SerializeField]
		private int listCount;
		/// <summary>
		/// Scroll offset the pool is currently aligned to; SetScrollPosition moves it in steps of
		/// ItemScale.
		/// </summary>
		private float framePosition;
		/// <summary>
		/// Data index of the row at the front of listItems; it can go below zero.
		/// </summary>
		private int currentNumber;
		private Dictionary<string , int> updateItems = new Dictionary<string, int>();
		/// <summary>
		/// Indices assigned to rows during a SetScrollPosition pass, keyed by row name and
		/// delivered through onUpdateItem when the pass ends.
		/// </summary>
		private Dictionary<string , int> invokeItems = new Dictionary<string, int>();

		private bool isShorten;
		private bool isReset;

		private RectTransform _rectTransform;

		/// <summary>
		/// Init panel.
		/// </summary>
		[ContextMenu("InitPanel")]
		public void InitPanel()
		{
			var rect = this.RectTransform;

			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.localScale = Vector3.one;
			rect.sizeDelta = Vector2.zero;
			rect.anchoredPosition = Vector2.zero;

			var uiPanel = GetComponent<UIPanel> ();

			var v = Vector4.zero;
			v.z = rect.rect.width;
			v.w = rect.rect.height;
			uiPanel.baseClipRegion = v;
			uiPanel.clipOffset = Vector2.zero;
		}
		/// <summary>
		/// 表示開始設定
		/// </summary>
		/// <param name="quantity">数</param>
		public void Setup(int quantity , int count = 0)
		{
			scrollView.ResetPosition ();

			framePosition = 0f;
			currentNumber = 0;
			listCount = quantity;

			if (0 < count) {
				itemCount = count;
			}

			var parent = uiGrid.transform;

			updateItems.Clear ();
			listItems.Clear ();
			// Existing grid children are reused up to itemCount, and any beyond that are
			// destroyed.
			for (int i = 0 ; i < parent.childCount ; i++) {
				var r = parent.GetChild (i) as RectTransform;
				if (i < itemCount) {
					listItems.Add (r);
				} else {
					GameObject.Destroy (r.gameObject);
				}

			}

			onUpdateItem.AddListener (OnUpdateItem);

			var lCount = listItems.Count;
			for (int i = 0; i < itemCount; i++) {
				RectTransform rect;
				if (lCount <= i) {
					var obj = GameObject.Instantiate (itemBase) as GameObject;
					rect = obj.GetComponent<RectTransform> ();
					rect.SetParent (parent, false);
					// Rows are looked up by name in updateItems and invokeItems, so each row gets
					// a distinct name here.
					rect.name = "item_" + i;
					listItems.Add(rect);
				} else {
					rect = listItems [i];
					rect.name = "item_" + i;
				}

				// This goes through OnUpdateItem: with listCount 3 and itemCount 10, rows 3 to 9
				// are hidden.
				onUpdateItem.Invoke(i,rect.gameObject);
			}

			SetListSize (listCount);

			uiGrid.enabled = true;
		}
		/// <summary>表示終了</summary>
		/// <param name="quantity">数</param>
		public void Reset(int quantity)
		{
			scrollView.DisableSpring ();
			updateItems.Clear ();
			// When shrinking, the remaining content extent is the ScrollSquare size minus the
			// removed rows. If the clip offset already lies at or past that extent, isShorten
			// makes the next Update reposition the view by drag amount.
			if (quantity < listCount) {
				var panel = this.ScrollSquare ();
				var size = new Vector2 (Mathf.Abs (panel.left - panel.right), Mathf.Abs (panel.top - panel.bottom));
				var d = (listCount - quantity) * this.ItemScale;
				if (this.IsGridVertical) {
					size.y -= d;
				}else {
					size.x -= d;
				}

				var p = scrollView.panel.clipOffset;

				isShorten = this.IsGridVertical ? (size.y <= Mathf.Abs(p.y)) : (size.x <= Mathf.Abs(p.x));
			}

			listCount = quantity;

			var bounds = this.SetListSize (quantity);
			var view = scrollView.panel.GetViewSize ();

			// isReset is set when the resized content is smaller than the visible area, so the
			// next Update calls ResetPosition.
			isReset = this.IsGridVertical ? (bounds.y < view.y) : (bounds.x < view.x);

			scrollView.UpdateScrollbars (true);
			// A large position with isInvoke false runs the second loop until framePosition
			// reaches it, shifting rows without callbacks. The indices stay in invokeItems and are
			// delivered by the next Update's call.
			this.SetScrollPosition (100000f , false);
		}

		/// <summary>アイテムのリフレッシュ</summary>
		[ContextMenu("RefreshItems")]
		public void Refresh()
		{
			IReuseItem ri = null;
			foreach (var rect in listItems) {
				if (updateItems.ContainsKey (rect.name)) {
					ri = rect.GetComponentInChildren<IReuseItem> ();
					ri.UpdateItem (updateItems [rect.name]);
				}
			}
		}


		public struct Square
		{
			public float top;
			public float bottom;
			public float left;
			public float right;

			public Square(float top , float bottom , float left , float right)
			{
				this.top		= top;
				this.bottom		= bottom;
				this.left		= left;
				this.right		= right;
			}

		}
		/// <summary>
		/// ScrollViewのため指定サイズ取得
		/// </summary>
		/// <returns>The square.</returns>
		private Square ScrollSquare()
		{
			// Computes, per axis, the range the panel centre can take inside the content bounds:
			// half the clip size in from each bound, widened by the clip softness for SoftClip
			// panels.
			var panel = scrollView.panel;
			var bounds = scrollView.bounds;
			var cr = panel.finalClipRegion;
			var halfW = cr.z * 0.5f;
			var halfH = cr.w * 0.5f;

			var min = bounds.min.x + halfW;
			var max = bounds.max.x - halfW;
			var minY = bounds.min.y + halfH;
			var maxY = bounds.max.y - halfH;
			if (panel.clipping == UIDrawCall.Clipping.SoftClip) {
				min -= panel.clipSoftness.x;
				max += panel.clipSoftness.x;
				minY -= panel.clipSoftness.y;
				maxY += panel.clipSoftness.y;
			}

			return new Square (maxY , minY , min , max);
		}
		void Update()
		{
			// Realigns the pool to the current position every frame, before the one-shot
			// correction below.
			this.SetScrollPosition (this.ScrollPosition);

			if (isReset) {
				scrollView.ResetPosition ();
			} else if (isShorten) {
				scrollView.InvalidateBounds ();
				var t = NGUIMath.GetPivotOffset (scrollView.contentPivot);
				scrollView.SetDragAmount (1f - t.x, t.y, false);
				scrollView.SetDragAmount (1f - t.x, t.y, true);
			}

			if (isReset || isShorten) {
				//縮小されるものが画面にいくつか映っていて、元の位置に戻ってストップすることが多い。
				//上記の対策に画面が縮むものがあったら、強制的に上限の位置に移動させて
				//SetDragさせて移動はさせていないが正しい位置に調整する。
				isReset = false;
				isShorten = false;
			}
		}
		void SetScrollPosition(float scrollPosition , bool isInvoke=true)
		{
			// Scrolling forward more than two cells past framePosition moves the front row to the
			// back. With ItemScale 100, itemCount 10, framePosition 0, currentNumber 0 and
			// scrollPosition -250, item_0 moves to 1000 and gets index 10. currentNumber becomes 1
			// and framePosition -100, and the loop stops because -150 is not below -200.
			while ((scrollPosition - framePosition) < (-ItemScale * 2f)) {
				framePosition -= ItemScale;
				var rect = listItems [0];
				listItems.RemoveAt (0);
				listItems.Add (rect);

				var c = (ItemScale * itemCount) + (ItemScale * currentNumber);

				rect.anchoredPosition = this.IsGridVertical ? new Vector2 (0, -c) : new Vector2 (c, 0);
				invokeItems [rect.name] = currentNumber + itemCount;
				currentNumber++;
			}

			// Scrolling back past framePosition moves the back row to the front at currentNumber
			// times ItemScale. From the state above, position 0 brings item_0 back with index 0
			// and sets framePosition to 0.
			while ((scrollPosition - framePosition) > 0) {
				framePosition += ItemScale;
				var last = itemCount - 1;
				var rect = listItems [last];
				listItems.RemoveAt (last);
				listItems.Insert (0, rect);
				currentNumber--;

				var c = ItemScale * currentNumber;

				rect.anchoredPosition = this.IsGridVertical ? new Vector2 (0, -c) : new Vector2 (c, 0);
				invokeItems [rect.name] = currentNumber;

			}

			// Callbacks run in listItems order, and a row recycled twice in one pass reports only
			// its last index.
			if (isInvoke && (0 < invokeItems.Count)) {
				int value = 0;
				foreach (var rect in listItems) {
					if (invokeItems.TryGetValue (rect.name, out value)) {
						onUpdateItem.Invoke (value, rect.gameObject);
					}
				}

				invokeItems.Clear ();
			}
		}
		/// <summary>
		/// リストサイズ変更
		/// </summary>
		/// <param name="count">リストの数</param>
		private Vector2 SetListSize(int count)
		{
			var rect = uiWidget.cachedTransform as RectTransform;
			var size = rect.sizeDelta;
			// Content length along the scroll axis; the other axis keeps the rect's current size.
			var _c = ItemScale * count;

			if (this.IsGridVertical) {
				size.y = _c;
				uiWidget.width = (int)rect.rect.width;
				uiWidget.height = (int)_c;
			}else {
				size.x = _c;
				uiWidget.width = (int)_c;
				uiWidget.height = (int)rect.rect.height;
			}

			rect.sizeDelta = size;

			return size;
		}

		public void OnUpdateItem(int itemCount , GameObject obj)
		{
			// An index outside 0 to listCount-1 hides the row and drops it from updateItems, so
			// Refresh skips it.
			if (itemCount < 0 || listCount <= itemCount) {
				obj.SetActive (false);
				updateItems.Remove (obj.name);
			} else {
				obj.SetActive (true);
				var reuse = obj.GetComponentInChildren< IReuseItem > ();
				reuse.UpdateItem (itemCount);
				updateItems [obj.name] = itemCount;
			}
		}

		#region getter
		public UIScrollView ScrollView {
			get { return scrollView; }
		}
		public IList<RectTransform> ListItems {
			get { return listItems; }
		}
		public int ListCount {
			get { return listCount; }
		}
		public GameObject ItemBase {
			get { return itemBase; }
		}

		private RectTransform RectTransform {
			get { return this._rectTransform == null ? (this._rectTransform = this.GetComponent<RectTransform> ()) : this._rectTransform; }
		}
		private bool IsGridVertical {
			get { return this.uiGrid.arrangement == UIGrid.Arrangement.Vertical; }
		}

		private float ScrollPosition {
			// Negated for vertical grids, so forward scrolling lowers the value in both
			// arrangements, matching rows placed at positive x or negative y.
			get { return this.IsGridVertical ? - this.RectTransform.anchoredPosition.y : this.RectTransform.anchoredPosition.x; }
		}
		private float ItemScale {
			get { return this.IsGridVertical ? uiGrid.cellHeight : uiGrid.cellWidth; }
		}
		#endregion
	}
}
