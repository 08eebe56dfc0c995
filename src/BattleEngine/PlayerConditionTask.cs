/*
 * Base class for player condition tasks; it caches the agent's PlayerState at init, as
 * PlayerActionTask does for actions.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace BattleEngine
{
	[Category("Maken/Battle/Player")]
	public abstract class PlayerConditionTask : ConditionTask
	{
		protected PlayerState state;
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<PlayerState>();
			return null;
		}
	}
}
