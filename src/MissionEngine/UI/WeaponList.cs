/*
 * Holds the per-weapon status rows of the result screen by index and slides the list in and out
 * through IsShow. InList ends once In has played through; OutList ends on the first frame Idle is
 * current. ResetActive hides every row.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// リザルトリスト
	/// </summary>
	public class WeaponList : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private WeaponStatus[] weapons;

		/// <summary>
		/// ステータスオブジェクト
		/// </summary>
		public WeaponStatus this[int i]
		{
			get
			{
				return this.weapons[i];
			}
		}

		/// <summary>
		/// 外部指定・非表示状態
		/// </summary>
		public void ResetActive()
		{
			foreach (WeaponStatus weapon in this.weapons)
			{
				weapon.SetActive(false);
			}
		}

		/// <summary>
		/// 外部指定・可視状態
		/// </summary>
		public IEnumerator InList()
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
		public IEnumerator OutList()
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
	}
}
