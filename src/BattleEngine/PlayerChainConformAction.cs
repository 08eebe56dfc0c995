/*
 * One-shot action that calls the chain's ConformAtkToHit and ends in the same call.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerChainConformAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "ConformAtkToHit"; }
		}
		protected override void OnExecute() {
			state.Player.Data.Chain.ConformAtkToHit ();
			EndAction();
		}
	}
}
