namespace Nordatro.Sort.UI
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 武器用のソートメニュー
	/// </summary>
	public class WeaponMenu : MonoBehaviour
	{
		/// <summary>
		/// 全て選択ボタン
		/// </summary>
		[SerializeField]
		private SelectElement selectAll = null;

		/// <summary>
		/// 見出し①
		/// </summary>
		[SerializeField]
		private Text headline1 = null;

		/// <summary>
		/// 見出し②
		/// </summary>
		[SerializeField]
		private Text headline2 = null;

		/// <summary>
		/// ランクのレイアウト
		/// </summary>
		[SerializeField]
		private GameObject rankLayout = null;

		/// <summary>
		/// ランクの一覧
		/// </summary>
		[SerializeField]
		private SelectRank[] selectRanks = null;

		/// <summary>
		/// 属性の一覧
		/// </summary>
		[SerializeField]
		private SelectElement[] selectElements = null;

		/// <summary>
		/// 武器種別の一覧
		/// </summary>
		[SerializeField]
		private SelectType[] selectTypes = null;

		/// <summary>
		/// 並び順の一覧
		/// </summary>
		[SerializeField]
		private SelectWeapon[] selectWeapons = null;

		/// <summary>
		/// 奥義ご設定中の切り替えボタン
		/// </summary>
		[SerializeField]
		private SelectSwitch skillSwitch = null;

		/// <summary>
		/// 強装備設定中の切り替えボタン
		/// </summary>
		[SerializeField]
		private SelectSwitch favoriteSwitch = null;

		/// <summary>
		/// 選択内容
		/// </summary>
		private WeaponSort weaponSort= new WeaponSort();

		/// <summary>
		/// メニューを閉じる
		/// </summary>
		public Action<WeaponSort> onClose;

		/// <summary>
		/// 選択内容のセットアップ
		/// </summary>
		/// <param name="sort">Sort.</param>
		public void Setup(WeaponSort sort)
		{
			// Works on a copy so toggles made in the menu do not touch the caller's sort until
			// OnClose hands the copy back; cancelling discards it.
			weaponSort = sort.Copy();

			this.Refresh();
		}
		
		/// <summary>
		/// 強さを選択肢に含むかのフラグ
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void EnableRankSelect(bool value)
		{
			// Rank selection only counts while this layout is active; Refresh reads activeSelf for
			// the headline and the select-all state.
			rankLayout.SetActive(value);
			this.Refresh();
		}

		/// <summary>
		/// すべて選択する
		/// </summary>
		public void SelectAll()
		{
			// Ranks are kept when the rank row is hidden, so a hidden rank filter still applies
			// after "select all".
			if (rankLayout.activeSelf)
			{	// ランクを選択に含む場合
				weaponSort.ranks.Clear();
			}

			weaponSort.elements.Clear();
			weaponSort.types.Clear();
			this.Refresh();
		}

		/// <summary>
		/// ランクを選択する
		/// </summary>
		/// <param name="order">Order.</param>
		public void OnRank(SelectRank order)
		{
			// Each button toggles membership: an empty set means no filter on that field, which is
			// why "select all" clears instead of adding every value.
			if (weaponSort.ranks.Contains(order.rank))
			{
				weaponSort.ranks.Remove(order.rank);
			}
			else
			{
				weaponSort.ranks.Add(order.rank);
			}

			this.Refresh();
		}

		/// <summary>
		/// 属性を選択する
		/// </summary>
		/// <param name="order">Order.</param>
		public void OnElement(SelectElement order)
		{
			if (weaponSort.elements.Contains(order.element))
			{
				weaponSort.elements.Remove(order.element);
			}
			else
			{
				weaponSort.elements.Add(order.element);
			}

			this.Refresh();
		}

		/// <summary>
		/// 武器種別を選択する
		/// </summary>
		/// <param name="order">Order.</param>
		public void OnType(SelectType order)
		{
			if (weaponSort.types.Contains(order.type))
			{
				weaponSort.types.Remove(order.type);
			}
			else
			{
				weaponSort.types.Add(order.type);
			}

			this.Refresh();
		}

		/// <summary>
		/// 並び替え
		/// </summary>
		/// <param name="order">Order.</param>
		public void OnWeapon(SelectWeapon order)
		{
			// Sort order is single choice, unlike the filter sets above, so it is overwritten
			// rather than toggled.
			weaponSort.order = order.order;
			this.Refresh();
		}

		/// <summary>
		/// 奥義設定の切り替え
		/// </summary>
		public void OnSKill()
		{
			weaponSort.skill = weaponSort.skill.Next();
			this.Refresh();
		}

		/// <summary>
		/// 強装備設定中の切り替え
		/// </summary>
		public void OnFavorite()
		{
			weaponSort.favorite = weaponSort.favorite.Next();
			this.Refresh();
		}

		/// <summary>
		/// 表示を更新する
		/// </summary>
		public void Refresh()
		{
			if (rankLayout.activeSelf)
			{
				headline1.text = "①《ランク・属性・武器種別》";
			}
			else
			{
				headline1.text = "①《属性・武器種別》";
			}

			// Select-all shows pressed only when every visible filter set is empty; ranks are
			// ignored while the rank row is hidden.
			selectAll.SetPress(
				(rankLayout.activeSelf == false || weaponSort.ranks.Count == 0) && weaponSort.elements.Count == 0 && weaponSort.types.Count == 0);

			foreach (SelectRank rank in selectRanks)
			{
				rank.SetPress(weaponSort.ranks.Contains(rank.rank));
			}

			foreach (SelectElement ele in selectElements)
			{
				ele.SetPress(weaponSort.elements.Contains(ele.element));
			}

			foreach (SelectType type in selectTypes)
			{
				type.SetPress(weaponSort.types.Contains(type.type));
			}

			foreach (SelectWeapon order in selectWeapons)
			{
				order.SetPress(weaponSort.order == order.order);
			}

			// The switches are optional in the inspector, so a menu without them still refreshes.
			if (skillSwitch != null)
			{
				skillSwitch.SetType(weaponSort.skill);
			}

			if (favoriteSwitch != null)
			{
				favoriteSwitch.SetType(weaponSort.favorite);
			}
		}

		/// <summary>
		/// メニューを閉じる
		/// </summary>
		/// <param name="reverse">If set to <c>true</c> reverse.</param>
		public void OnClose(bool reverse)
		{
			// Reverse is only taken at close time, from the button pressed, not stored during
			// selection.
			weaponSort.reverse = reverse;

			if (onClose != null)
			{
				onClose(weaponSort);
			}
		}

		/// <summary>
		/// キャンセルして閉じる
		/// </summary>
		public void OnCancel()
		{
			if (onClose != null)
			{
				// Null tells the listener the menu was cancelled and no sort should be applied.
				onClose(null);
			}
		}
	}
}
