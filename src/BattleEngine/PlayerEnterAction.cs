/*
 * Logs one battle for the weapon, keyed by its Data.Id, when the player enters, then ends
 * immediately.
 */
using UnityEngine;
using UnityTimer = UnityEngine.Timer;

namespace BattleEngine
{
	public class PlayerEnterAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Enter"; }
		}
		protected override void OnExecute()
		{
			int weaponId = (int)state.Player.Data.Weapon.Data.Id;
			BattleManager.Data.Logger.WeaponBattleCountUp (weaponId);
			EndAction();
		}
	}
}
