using System;

namespace Model
{

/// <summary>「POST:battles/confirm」レスポンスデータ</summary>
[Serializable]
public class BattleConfirmResult : ApiResponse
{
}
}
