/*
 * The base for sort menus. A button sets sortType; Update then calls OnClose once, sets the
 * animator's IsHide and waits for the Hide state to play through before deactivating. SetActive
 * resets sortType to None, so a reopened menu starts idle.
 */
using UnityEngine;

namespace CollectionEngine.UI
{
	public abstract class SortMenu : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] GameObject receiver;

		protected SortType sortType;

		AnimatorStateInfo info;

		//--- Private ---
		void Update()
		{
			if (sortType != SortType.None)
			{
				if (animator.GetBool("IsHide"))
				{
					info = animator.GetCurrentAnimatorStateInfo(0);
					if (info.IsName("Hide") && 1.0f <= info.normalizedTime) SetActive(false);
				}
				else
				{
					OnClose();
					animator.SetBool("IsHide", true);
				}
			}
		}
		//--- Protected ---
		protected virtual void OnClose() { }
		//--- Public ---
		/// <summary>
		/// Opens the menu.
		/// </summary>
		public void Show() { SetActive(true); }

		public virtual void SetActive(bool value)
		{
			sortType = SortType.None;
			receiver.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
