namespace BattleEngine.UI
{
	/// <summary>
	/// 被弾カットシーンの種類 (CutsceneBombed.Setup)
	/// </summary>
	public enum BombedType
	{
		None,
		DamageSmall,
		DamageLarge,
		HpEmpty,
	}
}
