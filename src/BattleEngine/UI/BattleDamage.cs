/*
 * Follows the same show/hide pattern as the brave panel, with an extra damage stage. ShowAchieve
 * waits for the In state, ShowFame sets IsDamage and waits for the Damage state, and HideAchieve
 * clears both flags and waits for Idle. Each iterator is stepped once per frame by its caller.
 */
using System.Collections;
using UnityEngine;

namespace BattleEngine.UI
{
	public class BattleDamage : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private ResultDamage resultDamage;

		[SerializeField]
		private GameObject paginate;

		public ResultDamage Damage
		{
			get
			{
				return this.resultDamage;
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

		public IEnumerator ShowAchieve()
		{
			this.animator.SetBool("IsShow", true);
			for (;;)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("In") && 1f <= info.normalizedTime)
				{
					break;
				}
				yield return null;
			}
			yield break;
		}

		public IEnumerator ShowFame()
		{
			this.animator.SetBool("IsDamage", true);
			for (;;)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				// Done once Damage has played through once, with normalizedTime at or past 1.
				if (info.IsName("Damage") && 1f <= info.normalizedTime)
				{
					break;
				}
				yield return null;
			}
			yield break;
		}

		public IEnumerator HideAchieve()
		{
			// Skips the wait when the animator is not active and enabled, so the Idle loop only
			// runs on an updating animator.
			if (!this.animator.isActiveAndEnabled)
			{
				yield break;
			}
			// Both flags are cleared before waiting for Idle, whichever of the two show steps ran.
			this.animator.SetBool("IsShow", false);
			this.animator.SetBool("IsDamage", false);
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
