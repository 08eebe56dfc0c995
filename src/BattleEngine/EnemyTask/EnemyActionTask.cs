/*
 * Base class for enemy action tasks: on init it fetches the EnemyState from the state machine's
 * agent, and it lets subclasses send EventKey values by their names.
 */
namespace BattleEngine.EnemyTask
{
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using LegacyNodeCanvas;

	[Category("BattleEngine/Enemy")]
	public abstract class EnemyActionTask : ActionTask
	{
		protected EnemyState state;

		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<EnemyState>();
			return null;
		}

		public void SendEvent(EventKey key)
		{
			SendEvent(key.ToString());
		}
	}
}
