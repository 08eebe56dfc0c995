/*
 * Spawns one copy of the effect prefab numbered by EffectId at each position marker, parents them
 * under spawner and keeps their Animators in a list that follows the order of positions.
 * ShowEffect starts one coroutine per index that keeps replaying that copy until the list no
 * longer reaches the index. Clear stops every coroutine, empties the list and destroys the
 * spawner's children, and Setup calls it first so repeated setups do not stack copies.
 */
namespace MissionEngine.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 輝き演出
	/// </summary>
	public class Brilliantly : MonoBehaviour
	{
		/// <summary>
		/// エフェクトID
		/// </summary>
		public const int EffectId = 28;
		[SerializeField]
		private Transform spawner;
		[SerializeField]
		private Transform[] positions;
		/// <summary>
		/// Indexed like positions; ShowEffect and EffectLoop look copies up by that index.
		/// </summary>
		private List<Animator> effects = new List<Animator>();

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup()
		{
			// 初期化
			this.Clear();

			// 演出資材からセットアップ
			GameObject prefab = MissionScene.Asset.MissionEffect(Brilliantly.EffectId);
			foreach (Transform pos in this.positions)
			{
				GameObject effect = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				effect.transform.SetParent(this.spawner);
				effect.transform.localScale = Vector3.one;
				effect.transform.position = pos.position;
				effect.GetComponent<Renderer>().sortingOrder = 5;
				// Copies start hidden; the first pass of EffectLoop turns them on.
				effect.SetActive(false);

				Animator anim = effect.GetComponent<Animator>();
				// Three times normal speed, so normalizedTime reaches 1 in a third of the clip's
				// length.
				anim.speed = 3.0f;
				this.effects.Add(anim);
			}
		}

		/// <summary>
		/// 演出表示
		/// </summary>
		/// <param name="num">Number.</param>
		public void ShowEffect(int num)
		{
			// 演出実行
			if (num < this.effects.Count)
			{
				base.StartCoroutine(this.EffectLoop(num));
			}
		}

		/// <summary>
		/// 演出のループ
		/// </summary>
		/// <param name="index">Index.</param>
		private IEnumerator EffectLoop(int index)
		{
			// Each frame a shown copy whose state has reached normalizedTime 1 is hidden, and a
			// hidden copy is shown again, so the effect replays with a one-frame gap.
			while (true)
			{
				// クリアしている場合はスルー
				if (index < this.effects.Count)
				{
					Animator anim = this.effects[index];
					GameObject obj = anim.gameObject;
					if (obj.activeSelf)
					{
						// 演出中なら終了チェック
						AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
						if (1.0f <= info.normalizedTime)
						{
							obj.SetActive(false);
						}
					}
					else
					{
						// 待機中なら演出のスタート
						obj.SetActive(true);
					}

					yield return null;
				}
				else
				{
					// Reached once index is not below Count, for example after Clear has emptied
					// the list.
					break;
				}
			}
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			this.StopAllCoroutines();

			this.effects.Clear();
			foreach (Transform trans in this.spawner)
			{
				Destroy(trans.gameObject);
			}
		}
	}
}
