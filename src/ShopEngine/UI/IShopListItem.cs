using UnityEngine;

namespace ShopEngine.UI {

	/// <summary>
	/// ショップ商品インタフェイス
	/// </summary>
	public interface IShopListItem {

		/// <summary>
		/// 有効か
		/// </summary>
		/// <param name="value">真なら有効</param>
		void SetActive(bool value);
		/// <summary>
		/// リストアイテム更新
		/// </summary>
		/// <param name="cameraMin">カメラ MinKey</param>
		/// <param name="cameraMax">カメラ MaxKey</param>
		void UpdateItem(Vector2 cameraMin, Vector2 cameraMax);
		/// <summary>
		/// リストアイテム作成
		/// </summary>
		/// <param name="shopItem">ショップアイテム</param>
		/// <param name="draggable">カメラ</param>
		/// <param name="lastSibling">真なら最後に移動</param>
		void Setup(ShopItem shopItem, UIDraggableCamera draggable, bool lastSibling);
	}
}
