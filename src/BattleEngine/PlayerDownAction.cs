/*
 * Counts a down in the battle log and shows the partner UI as down, marked final when the weapon's
 * LP is empty; the action never ends itself.
 */
using UnityEngine;
using UnityTimer = UnityEngine.Timer;

namespace BattleEngine
{
	public class PlayerDownAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Down"; }
		}
		protected override void OnExecute()
		{
			BattleManager.Data.Logger.DownCountUp ();
            bool isFinal = state.Player.Data.Weapon.Data.LpEmpty;
            state.Player.UIPartner.SetDown(true, isFinal);
		}
	}
}
