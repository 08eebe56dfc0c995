namespace Tutorial {

	/// <summary>
	/// チュートリアル
	/// </summary>
	public enum Tutee {
		/// <summary>スタート</summary>
		Start,
		/// <summary>ダウンロード(1)</summary>
		DownloadFirst,
		/// <summary>ダウンロード(2)</summary>
		DownloadSecond,
		/// <summary>ダウンロード(3)</summary>
		DownloadThird,
		/// <summary>ダウンロード【最終】</summary>
		DownloadLast,
		/// <summary>ストーリー</summary>
		ScenarioSideA,
		/// <summary>ストーリー</summary>
		ScenarioSideB,
		/// <summary>クエスト選択</summary>
		QuestSelect,
		/// <summary>バトルチュートリアル</summary>
		BattleTutee,
		/// <summary>バトルスライド</summary>
		BattleSlide,
		/// <summary>ホームスライド</summary>
		HomeSlide,
		/// <summary>スキップ</summary>
		Skip,
		/// <summary>短縮ダウンロード</summary>
		Short_DownloadSecond,
		/// <summary>短縮キャラ選択</summary>
		Short_ScenarioSideB,
		/// <summary>終了</summary>
		End = 9999,
	}
}
