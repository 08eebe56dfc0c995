using UnityEngine;

namespace PurchaseEngine
{
	/// <summary>
	/// 取得する情報の種類
	/// </summary>
	public enum PurchaseSendKey
    {
		/// <summary>
		/// 成人確認ボタン
		/// </summary>
		AgeConfirm,
		/// <summary>
		/// 未成年本人か確認
		/// </summary>
		MinorConfirm,
		/// <summary>
		/// ストア開始
		/// </summary>
		StoreLoad,
		/// <summary>
		/// 許可なし
		/// </summary>
		WithoutPermission,
		/// <summary>
		/// 再購入
		/// </summary>
		Restore,
		/// <summary>
		/// ストア終了
		/// </summary>
		StoreClose,
		/// <summary>
		/// 成功
		/// </summary>
		Success = 1000,
		/// <summary>
		/// キャンセル
		/// </summary>
		Cancel = 1001,
		/// <summary>
		/// エラー
		/// </summary>
		Error = 1002,
    }
}
