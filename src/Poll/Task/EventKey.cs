namespace Poll.Task {

	/// <summary>
	/// イベントキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// 投票
		/// </summary>
		Ballot,
		/// <summary>
		/// 女の子リスト
		/// </summary>
		GirlList,
		/// <summary>
		/// 順位表
		/// </summary>
		Ranking,
	}
}
