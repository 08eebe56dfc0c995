/*
 * Stacks short notices for blaze level-up, just guard and weapon break from a spawn pool. Each new
 * notice appears at the origin and pushes every notice the pool enumerates upward by the new
 * notice's height.
 */
using UnityEngine;
using PathologicalGames;

namespace BattleEngine.UI
{
	public class PlayerAttention : MonoBehaviour
	{	
		[SerializeField] private SpawnPool pool;
		[SerializeField] private Transform blazeLvUp;
		[SerializeField] private Transform justGuard;
		[SerializeField] private Transform weaponBreak;

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//================================================================================
		//ブレイズ発動
		public void InBlazeLvUP()
		{
			Spawn(blazeLvUp, 58f);
		}

		//================================================================================
		//ジャスト発動
		public void InJustGuard()
		{
			Spawn(justGuard, 58f);
		}

		//================================================================================
		//武器破損
		public void InWeaponBreak()
		{
			Spawn(weaponBreak, 32);
		}

		private void Spawn(Transform obj, float height)
		{
			// For example, notices at 0 and 58 move to 58 and 116 before a new blaze notice
			// appears at 0. Each pool entry is cast to RectTransform here.
			foreach (RectTransform trans in pool)
			{
				var pos = trans.anchoredPosition;
				pos.y += height;
				trans.anchoredPosition = pos;
			}

			var inst = pool.Spawn(obj) as RectTransform;
			inst.anchoredPosition = Vector2.zero;
			inst.localScale = Vector3.one;
		}
	}
}
