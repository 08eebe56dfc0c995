namespace Note.Task {

	/// <summary>
	/// イベントのキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// 閉じる
		/// </summary>
		Close,
		/// <summary>
		/// 削除
		/// </summary>
		Clear,
		/// <summary>
		/// 交換
		/// </summary>
		Write,
		/// <summary>
		/// 装備
		/// </summary>
		Equip,
		/// <summary>
		/// 追加
		/// </summary>
		Addition,
	}
}
