namespace BattleEngine
{
	/// <summary>
	/// デッキ内の役割; the deck slot index is cast to it (0: Main, 1: Sub1, 2: Sub2)
	/// </summary>
	public enum PlayerRoll
	{
		Main,
		Sub1,
		Sub2,
	}
}
