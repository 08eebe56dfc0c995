/*
 * Controls the character result panel. An indexer exposes its ResultJob entries. ShowCharacter and
 * HideCharacter move the Animator between its In and Idle states. ShowLevelUP spawns a level-up
 * effect at a given horizontal position and waits for that effect's animation to finish.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.UI
{
	public class BattleCharacter : MonoBehaviour
	{
		[SerializeField] private Prefab levelUpPrefab;
		[SerializeField] private Animator animator;
		[SerializeField] private ResultJob[] resultJobs;
		[SerializeField] private GameObject paginate;

		public ResultJob this[int i] { get { return resultJobs[i]; } }

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void ResetActive()
		{
			foreach (var resultJob in resultJobs)
			{
				resultJob.SetActive(false);
			}
		}

		public void PaginateEnable(bool value)
		{
			paginate.SetActive(value);
		}

		public IEnumerator ShowCharacter()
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

		public IEnumerator HideCharacter()
		{
			animator.SetBool("IsShow", false);

			while (true)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
					break;

				yield return null;
			}
		}

		public IEnumerator ShowLevelUP(float posX)
		{
			var obj = levelUpPrefab.CloneAsChildren(transform, CloneMode.FollowParent);
			var trans = obj.transform as RectTransform;
			trans.SetAsLastSibling();
			trans.localScale = Vector3.one;
			// Anchors the clone at the bottom centre of this panel, so posX is an offset from the
			// centre and the effect sits 142 units above the bottom edge.
			trans.anchorMin = new Vector2(0.5f, 0f);
			trans.anchorMax = new Vector2(0.5f, 0f);
			trans.anchoredPosition = new Vector2(posX, 142f);
			var anim = obj.GetComponent<Animator>();
			AnimatorStateInfo info;

			do
			{
				// Yields before the first read so the new Animator has been updated at least once;
				// the loop ends when its current state has played once through (normalizedTime 1).
				yield return null;
				info = anim.GetCurrentAnimatorStateInfo(0);
			}
			while (info.normalizedTime < 1f);
		}
	}
}
