using System;

namespace Model
{

/// <summary>「POST:deckPatternInsert」レスポンスデータ</summary>
[Serializable]
public class DeckPatternUnlockResult : ApiResponse
{

	/// <summary>パターン解禁に使用したキューブ個数</summary>
	public int diamond_amount;
}
}
