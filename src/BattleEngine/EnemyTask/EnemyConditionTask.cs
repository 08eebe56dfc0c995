/*
 * Base class for enemy condition tasks; on init it looks up the EnemyState on the agent and stores
 * it in the state field for subclasses.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using LegacyNodeCanvas;

	[Category("BattleEngine/Enemy")]
	public abstract class EnemyConditionTask : ConditionTask
	{
		protected EnemyState state;

		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<EnemyState>();
			return null;
		}
	}
}
