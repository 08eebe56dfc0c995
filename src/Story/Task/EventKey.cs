namespace Story.Task {

	/// <summary>
	/// イベントキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// ページ送り
		/// </summary>
		Next,
		/// <summary>
		/// ページ戻し
		/// </summary>
		Prev,
		/// <summary>
		/// カバー
		/// </summary>
		Cover,
	}
}
