namespace PlayerStatus.Task {

	/// <summary>
	/// イベントのキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// ステータス
		/// </summary>
		Status,
		/// <summary>
		/// タイトル
		/// </summary>
		Title,
		/// <summary>
		/// 記録
		/// </summary>
		Record,
		/// <summary>
		/// 登録
		/// </summary>
		Register,
		/// <summary>
		/// 自由入力
		/// </summary>
		Entry,
		/// <summary>
		/// ユーザ名
		/// </summary>
		UserName,
		/// <summary>
		/// ユーザコメント
		/// </summary>
		UserComment,
		/// <summary>
		/// 送信
		/// </summary>
		Submit,
		/// <summary>
		/// エラー
		/// </summary>
		Error,
		/// <summary>
		/// 戻る
		/// </summary>
		Previous,
		/// <summary>
		/// リロード
		/// </summary>
		Reload,
	}
}
