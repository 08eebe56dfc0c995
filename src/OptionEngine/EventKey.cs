namespace OptionEngine {

	/// <summary>
	/// イベントキー
	/// </summary>
	public enum EventKey {
		/// <summary>
		/// 掃除
		/// </summary>
		Clean,
		/// <summary>
		/// ダウンロード
		/// </summary>
		Download,
	}
}
