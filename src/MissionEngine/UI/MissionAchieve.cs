/*
 * Drives the achievement panel through an Animator with the bools IsShow, IsRank and IsRuby, and
 * hands its exp and ruby widgets to callers. ShowAchieve, ShowRank and ShowRuby each set one flag
 * and end when In, Rank or Ruby has played through once; HideAchieve clears all three and ends
 * when Idle is current. Each wait only checks its own state name, so a coroutine started when the
 * controller cannot reach that state never ends.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// ミッションアチーブメント
	/// </summary>
	public class MissionAchieve : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RewardExp rewardExp;
		[SerializeField]
		private RewardRuby rewardRuby;
		[SerializeField]
		private GameObject paginate;

		/// <summary>
		/// ExpRewardComponent
		/// </summary>
		public RewardExp Exp
		{
			get
			{
				return this.rewardExp;
			}
		}

		/// <summary>
		/// RubyRewardComponent
		/// </summary>
		public RewardRuby Ruby
		{
			get
			{
				return this.rewardRuby;
			}
		}

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// 外部指定・ページネイト可視状態
		/// </summary>
		public void PaginateEnable(bool value)
		{
			this.paginate.SetActive(value);
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowAchieve()
		{
			this.animator.SetBool("IsShow", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				// normalizedTime counts plays, so 1 or more means In has finished at least once; a
				// plain equality test would miss frames that step past 1.
				if (info.IsName("In") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// ランク演出
		/// </summary>
		public IEnumerator ShowRank()
		{
			this.animator.SetBool("IsRank", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Rank") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// ルビー演出
		/// </summary>
		public IEnumerator ShowRuby()
		{
			this.animator.SetBool("IsRuby", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Ruby") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// 演出終了
		/// </summary>
		public IEnumerator HideAchieve()
		{
			// All three flags drop together in one call.
			this.animator.SetBool("IsShow", false);
			this.animator.SetBool("IsRank", false);
			this.animator.SetBool("IsRuby", false);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				// Unlike the show waits, this ignores normalizedTime and ends on the first frame
				// Idle is current.
				if (info.IsName("Idle"))
				{
					break;
				}

				yield return null;
			}
		}
	}
}
