/*
 * Shows and hides a brave gauge panel by toggling the animator's IsShow flag. Each method returns
 * an iterator that the caller steps once per frame until the matching animator state is reached.
 */
using System.Collections;
using UnityEngine;

namespace BattleEngine.UI
{
	public class BattleBrave : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private BraveBlaze braveBlaze;

		[SerializeField]
		private GameObject paginate;

		public BraveBlaze Gauge
		{
			get
			{
				return this.braveBlaze;
			}
		}

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		public void PaginateEnable(bool value)
		{
			this.paginate.SetActive(value);
		}

		public IEnumerator ShowBrave()
		{
			this.animator.SetBool("IsShow", true);
			for (;;)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				// Done once the In state has played through once, with normalizedTime at or past
				// 1.
				if (info.IsName("In") && 1f <= info.normalizedTime)
				{
					break;
				}
				yield return null;
			}
			yield break;
		}

		public IEnumerator HideBrave()
		{
			// Returns at once when the animator is not active and enabled, so the Idle wait below
			// only runs on an updating animator.
			if (!this.animator.isActiveAndEnabled)
			{
				yield break;
			}
			this.animator.SetBool("IsShow", false);
			for (;;)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Idle"))
				{
					break;
				}
				yield return null;
			}
			yield break;
		}
	}
}
