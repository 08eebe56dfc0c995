namespace BattleEngine
{
	/// <summary>
	/// プレイヤーのイベントキー (PlayerState, PlayerEventCondition); None: no event
	/// </summary>
	public enum PlayerSendKey
	{
		None,
		Wait,
		Move,
		Attack,
		Blaze,
		BlazeFinish,
		Irreversible,
		Down,
		Resurrection,
		TimeLimit,
	}
}
