namespace Story {

	/// <summary>
	/// アイテムタグ
	/// </summary>
	public enum ItemTag {
		/// <summary>
		/// イメージ
		/// </summary>
		Image,
		/// <summary>
		/// テキスト
		/// </summary>
		Text,
		/// <summary>
		/// スペース
		/// </summary>
		Space,
		/// <summary>
		/// エンドスペース
		/// </summary>
		EndSpace,
		/// <summary>
		/// ボタン(次)
		/// </summary>
		Next,
		/// <summary>
		/// ボタン(前)
		/// </summary>
		Prev,
		/// <summary>
		/// ボタン(閉じる)
		/// </summary>
		Close,
		/// <summary>
		/// BGM名
		/// </summary>
		BGM,
		/// <summary>
		/// SE名
		/// </summary>
		SE,
		/// <summary>
		/// Voice名
		/// </summary>
		Voice,
	}
}
