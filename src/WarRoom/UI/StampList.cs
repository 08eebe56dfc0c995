/*
 * Shows a scrollable panel of stamps in rows of three, one buffer slot per button. Setup sets the
 * frame height and the row count, and OnUpdateItem fills a row's buffer from
 * WarRoomManager.Data.Stamps. Close sets IsClose, and Update deactivates the panel once the Hide
 * state has fully played.
 */
namespace WarRoom.UI
{
	using UnityEngine;

	public class StampList : MonoBehaviour
	{
		#region 編集用フィールド

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private RectTransform flame;

		[SerializeField]
		private InfiniteScroll scroll;
		#endregion

		#region プライベートフィールド

		private AnimatorStateInfo info;

		private Model.Stamp[] array = new Model.Stamp[3];
		#endregion

		#region 基本メソッド

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		private void Update()
		{
			this.info = this.animator.GetCurrentAnimatorStateInfo(0);

			// A normalized time of 1 or more means the Hide animation has reached its end.
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				this.SetActive(false);
			}
		}

		public void Close()
		{
			if (this.animator.isActiveAndEnabled)
			{
				this.animator.SetBool("IsClose", true);
			}
		}
		#endregion

		public void Setup(float height)
		{
			// A height of 0 or below keeps the frame's current height.
			if (0f < height)
			{
				var size = this.flame.sizeDelta;
				size.y = height;
				this.flame.sizeDelta = size;
			}

			var stampCount = WarRoomManager.Data.Stamps.Length;
			// For example, 7 stamps divided by 3 is about 2.33, which rounds up to 3 rows.
			this.scroll.Setup(Mathf.CeilToInt((float)stampCount / (float)this.array.Length));
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			var parts = obj.GetComponent<StampItem>();

			if (parts == null)
			{
				return;
			}

			var stamps = WarRoomManager.Data.Stamps;
			var max = stamps.Length;
			var len = this.array.Length;
			// Row 2 covers indices 6 to 8. With 7 stamps, slots for 7 and 8 become null and their
			// buttons are hidden.
			var start = index * len;
			var end = start + len;

			for (int i = 0, j = start; j < end; ++i, ++j)
			{
				this.array[i] = max <= j ? null : stamps[j];
			}

			// The same buffer is reused for every row, so StampItem must read it during this call.
			parts.Setup(this.array);
		}
	}
}
