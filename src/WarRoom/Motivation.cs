namespace WarRoom {
	/// <summary>
	/// 士気の上昇幅
	/// </summary>
	/// <remarks>
	/// 装備可能人数は、「上がりづらい」という条件付与のため、この属性から導出
	/// </remarks>
	public enum Motivation {
		/// <summary>普通に上がる</summary>
		Normal,
		/// <summary>上がりづらい</summary>
		Higher,
	}
}
