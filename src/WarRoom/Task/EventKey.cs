namespace WarRoom.Task {

	/// <summary>
	/// イベントのキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// エリアボタン
		/// </summary>
		Area,
		/// <summary>
		/// edvベントボタン
		/// </summary>
		Advent,
		/// <summary>
		/// 参戦予約
		/// </summary>
		Entry,
		/// <summary>
		/// 戦闘
		/// </summary>
		Battle,
		/// <summary>
		/// コマンドリロード
		/// </summary>
		Reload,
		/// <summary>
		/// デッキ編成
		/// </summary>
		Deck,
		/// <summary>
		/// クエスト画面を閉じる
		/// </summary>
		Close,
		/// <summary>
		/// クリア報酬開放
		/// </summary>
		Unlock,
	}
}
