namespace BattleEngine
{
	/// <summary>
	/// プレイヤーのジョブ (PlayerJobTypeExtension.MovieSuffix)
	/// </summary>
	public enum PlayerJobType
	{
		Noble,
		Fighter,
		Rogue,
		Archer,
		Sorcerer,
		Samurai,
	}
}
