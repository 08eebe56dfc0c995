/*
 * Fills a scrolling grid with one part per user area and keeps those parts in step with
 * MultiQuestSceneManager.Data.UserAreas. Init resets this RectTransform and sizes the panel clip
 * region to the rect. Setup clones parts in area.sequence order, and Reset refreshes the parts
 * that already exist.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストのスクロールビュー.
	/// </summary>
	public class MultiQuestScrollView : MonoBehaviour
	{
		/// <summary>
		/// マルチクエストパーツのプレファブ.
		/// </summary>
		[SerializeField]
		private Prefab multiQuestPartsPrefab;
		/// <summary>
		/// スクロールビュー.
		/// </summary>
		[SerializeField]
		private UIScrollView scrollView;
		/// <summary>
		///グリッド .
		/// </summary>
		[SerializeField]
		private UIGrid grid;
		/// <summary>
		/// パネル.
		/// </summary>
		[SerializeField]
		private UIPanel panel;

		/// <summary>
		/// スクロールビューを取得する.
		/// </summary>
		/// <value>The scroll view.</value>
		public UIScrollView ScrollView {
			get {
				return scrollView;
			}
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init () {
			// サイズと座標をリセットする.
			RectTransform rect = this.transform as RectTransform;
			rect.localScale = Vector3.one;
			rect.anchoredPosition = Vector2.zero;
			// A zero sizeDelta makes the rect exactly as large as its anchor span.
			rect.sizeDelta = (Vector2)Vector3.zero;
			// パネルのクリップの範囲を合わせる.
			Vector4 range = Vector4.zero;
			// The x and y of the clip region stay zero, so the clip is centred and its width and
			// height match the rect.
			range.z = rect.rect.width;
			range.w = rect.rect.height;
			this.panel.baseClipRegion = range;
		}

		/// <summary>
		/// マルチクエストのパーツを作成する.
		/// </summary>
		public void Setup () {
			// グリッドの子Transformを取得.
			Transform parent = this.grid.transform;
			// OrderBy is stable, so areas with equal sequence keep the order in which the
			// dictionary enumerates them.
			IEnumerable<Model.UserArea> sorted = MultiQuestSceneManager.Data.UserAreas.Values.OrderBy (value => value.area.sequence);
			
			foreach (var ua in sorted) {
				// ゲームオブジェクトを作成する.
				GameObject clone = this.multiQuestPartsPrefab.CloneAsChildren (parent, CloneMode.FollowParent);
				RectTransform rect = clone.transform as RectTransform;
				rect.localScale = Vector3.one;
				// コードを取得して値を初期化する.
				var item = clone.GetComponent<MultiQuestParts> ();
				// The scroll view is assigned before Setup, so dragging a part scrolls this list.
				item.DragView.scrollView = this.scrollView;
				item.Setup (ua);
			}

			// The grid component is enabled once all parts have been added.
			this.grid.enabled = true;
		}

		/// <summary>
		/// Updates each existing part from current data and destroys parts whose AreaId is gone. No
		/// parts are added for new areas, and children without MultiQuestParts are skipped.
		/// </summary>
		public void Reset () {
			Dictionary<int, Model.UserArea> areas = MultiQuestSceneManager.Data.UserAreas;
				
			foreach (Transform child in grid.transform) {
				var parts = child.GetComponent<MultiQuestParts> ();
				if (parts == null) {
					continue;
				}
				// データがあればセット
				// なければ削除
				Model.UserArea area;
				if (areas.TryGetValue (parts.AreaId, out area)) {
					parts.Setup (area);
				}
				else {
					Destroy (child.gameObject);
				}
			}

			this.grid.enabled = true;
		}
	}
}
