/*
 * Builds the scrollable area list, with one item per entry in the area data. It also holds the
 * selected item in a separate container outside the list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
	public class AreaMove : MonoBehaviour
	{
		[SerializeField]
		private Nordatro.ReuseScroll reuseScroll;
		[SerializeField]
		private RectTransform selectArea;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void SetupList()
		{
			// Any item still held as the selection is removed before the list is rebuilt.
			this.DestroySelectArea();

			this.reuseScroll.InitPanel();
			this.reuseScroll.Setup(AreaBattleManager.Data.Areas.Length, 0);

			AreaMoveParts scroll;
			foreach (RectTransform t in this.reuseScroll.ListItems)
			{
				scroll = t.GetComponent<AreaMoveParts>();
				scroll.DragView.scrollView = this.reuseScroll.ScrollView;
			}
		}

		/// <summary>
		/// The container's transform is reset and moved to the item's world position first, so
		/// after reparenting at zero offset the item stays where it was on screen.
		/// </summary>
		public void SetSelectArea(RectTransform trans)
		{
			this.DestroySelectArea();

			this.selectArea.localRotation = Quaternion.identity;
			this.selectArea.localScale = Vector3.one;
			this.selectArea.position = trans.position;

			trans.SetParent(this.selectArea);
			trans.localScale = Vector3.one;
			trans.anchoredPosition = Vector2.zero;
		}

		public void DestroySelectArea()
		{
			// Object.Destroy is deferred to the end of the frame, so an item reparented in
			// afterwards in SetSelectArea is not caught by this loop.
			foreach (Transform trans in this.selectArea)
			{
				Object.Destroy(trans.gameObject);
			}
		}
	}
}
