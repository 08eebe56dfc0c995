/*
 * Drives the fame result panel. ShowAchieve and ShowFame each set one Animator bool and wait until
 * the matching state, In or Fame, has played once through. HideAchieve clears both flags and waits
 * for Idle. The RewardFame widget is exposed so callers can fill it.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.UI
{
	public class BattleFame : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RewardFame rewardFame;
		[SerializeField] private GameObject paginate;

		public RewardFame Fame { get { return rewardFame; } }

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void PaginateEnable(bool value)
		{
			paginate.SetActive(value);
		}

		public IEnumerator ShowAchieve()
		{
			animator.SetBool("IsShow", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("In"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator ShowFame()
		{
			animator.SetBool("IsFame", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Fame"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator HideAchieve()
		{
			animator.SetBool("IsShow", false);
			// Both flags are cleared, whichever show step ran, before the wait for Idle.
			animator.SetBool("IsFame", false);

			while (true)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
					break;

				yield return null;
			}
		}
	}
}
