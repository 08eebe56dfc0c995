/*
 * Drives the achievement result panel through its Animator. ShowAchieve, ShowRank and ShowRuby
 * each set one bool parameter and wait until the matching state has played once through.
 * HideAchieve clears all three flags and waits for Idle. The experience and ruby reward widgets
 * are exposed so callers can fill them.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.UI
{
	public class BattleAchieve : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private RewardExp rewardExp;
		[SerializeField] private RewardRuby rewardRuby;
		[SerializeField] private GameObject paginate;
		

		public RewardExp Exp { get { return rewardExp; } }
		public RewardRuby Ruby { get { return rewardRuby; } }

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
				// normalizedTime reaches 1 at the end of the state's first pass, so the coroutine
				// ends after In has played in full, not as soon as it is entered.
				if (info.IsName("In"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator ShowRank()
		{
			animator.SetBool("IsRank", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Rank"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator ShowRuby()
		{
			animator.SetBool("IsRuby", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Ruby"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator HideAchieve()
		{
			// All three flags are cleared, whichever of the show steps actually ran.
			animator.SetBool("IsShow", false);
			animator.SetBool("IsRank", false);
			animator.SetBool("IsRuby", false);

			while (true)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
					break;

				yield return null;
			}
		}
	}
}
