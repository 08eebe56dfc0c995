namespace WarRoom {
	/// <summary>
	/// 部屋種別
	/// </summary>
	/// <remarks>
	/// ※ebisu側の定義を元に作成
	/// </remarks>
	public enum RoleType {
		/// <summary>
		/// None comes first, so it is the default value.
		/// </summary>
		None,
		FreeHost,
		FreeGuest,
		FriendHost,
		FriendGuest,
	}
}
