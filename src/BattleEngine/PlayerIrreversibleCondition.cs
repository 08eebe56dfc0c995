/*
 * Passes in the fight scene for a player not yet down whose weapon is irreversible, or is
 * protected from burn-up and already at empty HP.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerIrreversibleCondition : PlayerConditionTask
	{
		protected override string info
		{
			get { return "Irreversible?"; }
		}
		protected override bool OnCheck() {
			if (BattleManager.SceneState.IsFight && !state.IsDown)
			{
				WeaponData weapon = state.Player.Data.Weapon.Data;
				if (weapon.Irreversible || (weapon.PreventBurnup && weapon.HpEmpty))
					return true;
			}
			return false;
		}
	}
}
