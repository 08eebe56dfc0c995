/*
 * Shows the item rewards panel. Setup writes the karma value, destroys what sits in the grid and
 * clones one RewardItemUnit per ResultItem, in list order. ShowReward and HideReward move the
 * panel in and out through IsShow, and Play runs every unit's fade-in inside one DOTween Sequence,
 * staggered by position, calling onComplete when the sequence ends. Play reads the units list that
 * Setup creates, so Setup must run first.
 */
namespace MissionEngine.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// アイテムの獲得演出
	/// </summary>
	public class RewardItem : MonoBehaviour
	{
		[SerializeField]
		private Prefab itemPrefab;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Text karmaValue;
		[SerializeField]
		private GridLayoutGroup grid;
		[SerializeField]
		private GameObject paginate;

		private List<RewardItemUnit> units;

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// 外部指定・ページネイト可視状態
		/// </summary>
		public void PaginateEnable(bool value)
		{
			this.paginate.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(List<ResultItem> items, int karma)
		{
			this.karmaValue.text = karma.ToString();
			this.units = new List<RewardItemUnit>();

			Transform gridObj = this.grid.transform;
			// Read once so every clone gets the prefab's own scale back after it is parented under
			// the grid.
			Vector3 scale = this.itemPrefab.Transform.localScale;

			// クリア
			foreach (Transform obj in gridObj) Destroy(obj.gameObject);

			// アイテム生成
			foreach (ResultItem item in items)
			{
				GameObject obj = this.itemPrefab.CloneAsChildren(gridObj, CloneMode.FollowParent);
				obj.transform.localScale = scale;
				RewardItemUnit unit = obj.GetComponent<RewardItemUnit>();
				unit.Setup(item);

				this.units.Add(unit);
			}
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowReward()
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
		public IEnumerator HideReward()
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
		/// 獲得アイテムの演出
		/// </summary>
		/// <param name="onComplete">On complete.</param>
		public void Play(Action onComplete)
		{
			Sequence enter = DOTween.Sequence();

			for (int i = 0; i < this.units.Count; i++)
			{
				// Unit i starts at 0.1 × i seconds and each ShowTween lasts 0.5 seconds, so with 5
				// units the last starts at 0.4 and the sequence ends at 0.9.
				enter.Insert(0.1f * i, this.units[i].ShowTween());
			}

			enter.OnComplete(() =>
				{
					if (onComplete != null)
					{
						onComplete();
					}
				});

			enter.Play();
		}
	}
}
