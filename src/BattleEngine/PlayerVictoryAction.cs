/*
 * Empty action for the victory state; it does nothing and never ends itself.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerVictoryAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Victory"; }
		}
		protected override void OnExecute()
		{
		}
	}
}
