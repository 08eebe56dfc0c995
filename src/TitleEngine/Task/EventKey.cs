namespace TitleEngine.Task {

	/// <summary>
	/// イベントキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// スタート
		/// </summary>
		Start,
		/// <summary>
		/// 入力
		/// </summary>
		Input,
		/// <summary>
		/// 確認
		/// </summary>
		Confirm,
		/// <summary>
		/// 送信
		/// </summary>
		Submit,
		/// <summary>
		/// 成功
		/// </summary>
		Success,
		/// <summary>
		/// 失敗
		/// </summary>
		Error,

		/// <summary>
		/// スタート
		/// </summary>
		_ = 10000,
		/// <summary>
		/// ダウンロード
		/// </summary>
		Download,
	}
}
