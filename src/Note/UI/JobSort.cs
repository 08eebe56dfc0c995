/*
 * Opens the job sort menu and plays its hide animation: MenuClose applies a chosen sort and sets
 * IsHide, and Update deactivates the object once the Hide state has played through.
 */
using Nordatro.Sort.UI;
using UnityEngine;

namespace Note.UI
{
	public class JobSort : MonoBehaviour
	{
		[SerializeField] private JobMenu menu = null;
		[SerializeField] private Animator animator = null;
		private AnimatorStateInfo info;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			
			// 表示時
			if (value)
			{
				// 閉じた際のデータ更新
				menu.onClose = MenuClose;
				// 表示メニュー設定
				menu.Setup(NoteManager.Data.JobSort);
			}
		}

		private void Update()
		{
			// 非表示時の終了を検出
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide"))
			{
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
				{
					SetActive(false);
				}
			}
		}

		public void MenuClose(Nordatro.Sort.JobSort sort)
		{
			// Repeat closes are ignored while hiding; a null sort closes without changes,
			// otherwise the sort is stored and the job list rebuilt.
			if (!animator.GetBool("IsHide"))
			{
				if (sort != null)
				{
					Nordatro.SortMenuData.NoteJobSort = sort;

					NoteManager.Data.JobSort = sort;
					NoteManager.Front.Jobs.Setup();
				}

				animator.SetBool("IsHide", true);
			}
		}
	}
}
