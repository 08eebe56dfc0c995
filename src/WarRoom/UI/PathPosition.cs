namespace WarRoom.UI {
	/// <summary>
	/// 経路の位置
	/// </summary>
	/// <remarks>
	/// ※ クエストインフォ参照すること
	/// </remarks>
	public enum PathPosition {
		/// <summary>
		/// 上
		/// </summary>
		Top,
		/// <summary>
		/// 下
		/// </summary>
		Bottom,
	}
}
