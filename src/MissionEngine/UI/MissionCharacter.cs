/*
 * Runs the character panel: it holds the per-job ResultJob gauges by index, shows and hides the
 * panel through IsShow, and spawns level-up badges. ShowCharacter ends once In has played through
 * and HideCharacter once Idle is current. ResultJob calls ShowLevelUP with its own anchored x so
 * the badge appears over that gauge; each call clones its own badge and destroys it after one
 * play, so overlapping level-ups each get a copy.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using DG.Tweening;
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ミッションキャラクター
	/// </summary>
	public class MissionCharacter : MonoBehaviour
	{
		[SerializeField]
		private Prefab levelUpPrefab;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private ResultJob[] resultJobs;
		[SerializeField]
		private GameObject paginate;

		/// <summary>
		/// 結果
		/// </summary>
		public ResultJob this[int i]
		{
			get
			{
				return this.resultJobs[i];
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
		/// 外部指定・非表示状態
		/// </summary>
		public void ResetActive()
		{
			// Hides every gauge; ResultJob.Setup turns a gauge back on.
			foreach (ResultJob job in this.resultJobs)
			{
				job.SetActive(false);
			}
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
		public IEnumerator ShowCharacter()
		{
			this.animator.SetBool("IsShow", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("In") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// 演出終了
		/// </summary>
		public IEnumerator HideCharacter()
		{
			this.animator.SetBool("IsShow", false);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Idle"))
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// レベルアップ演出
		/// </summary>
		public IEnumerator ShowLevelUP(float posX)
		{
			GameObject obj = this.levelUpPrefab.CloneAsChildren(this.transform, CloneMode.FollowParent);
			RectTransform trans = obj.transform as RectTransform;
			// Last sibling draws on top of the gauges.
			trans.SetAsLastSibling();
			trans.localScale = Vector3.one;
			// Bottom-centre anchors make posX an offset from the centre and place the badge 142
			// units above the bottom edge.
			trans.anchorMin = new Vector2(0.5f, 0f);
			trans.anchorMax = new Vector2(0.5f, 0f);
			trans.anchoredPosition = new Vector2(posX, 142f);

			Animator anim = obj.GetComponent<Animator>();
			AnimatorStateInfo info;
			// do-while waits one frame before the first read, so the new Animator has begun its
			// state before normalizedTime is checked.
			do
			{
				yield return null;
				info = anim.GetCurrentAnimatorStateInfo(0);
			} while (info.normalizedTime < 1f);

			Destroy(obj);
		}
	}
}
