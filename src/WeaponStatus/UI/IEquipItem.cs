using UnityEngine;

namespace WeaponStatus.UI {
	/// <summary>
	/// 装備アイテムインタフェイス
	/// </summary>
	public interface IEquipItem {

		/// <summary>
		/// 個数
		/// </summary>
		int number {
			// Read-only count of this item.
			get;
		}
		/// <summary>
		/// ID
		/// </summary>
		int id {
			// Read-only identifier of this item.
			get;
		}
	}
}
