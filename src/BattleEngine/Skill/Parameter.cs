/*
 * Lists what a skill can change: six base stats from Attack to EnemyHit, then other values such as
 * HP and Heal.
 */
namespace BattleEngine.Skill
{
	/// <summary>
	/// 影響を与えるパラメータ (read from the master data by name)
	/// </summary>
	public enum Parameter
	{
		Attack,
		Defense,
		Speed,
		BlazeAttack,
		PlayerHit,
		EnemyHit,
		HP,
		Heal,
		DamageHeal,
		Sapphire,
		GuardDefense,
		GuardBreak,
		ForceBreak,
		/// <summary>
		/// The Break_, FellDown_ and RemHP_ groups repeat those six stats in the same order.
		/// </summary>
		Break_Attack,
		Break_Defense,
		Break_Speed,
		Break_BlazeAttack,
		Break_PlayerHit,
		Break_EnemyHit,
		FellDown_Attack,
		FellDown_Defense,
		FellDown_Speed,
		FellDown_BlazeAttack,
		FellDown_PlayerHit,
		FellDown_EnemyHit,
		RemHP_Attack,
		RemHP_Defense,
		RemHP_Speed,
		RemHP_BlazeAttack,
		RemHP_PlayerHit,
		RemHP_EnemyHit,
		Mez,
		Stun,
		InstantDeath,
		BlazeLock,
		TheWorld,
	}
}
