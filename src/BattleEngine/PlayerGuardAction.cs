/*
 * Keeps the player guarding while guard input is held, enemies remain, the guard flag stays set
 * and no mez applies, then logs how long the guard lasted.
 */
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine
{
	public class PlayerGuardAction : PlayerActionTask
	{
		float guardStartTime;
		protected override string info
		{
			get { return "Guard"; }
		}
		protected override void OnExecute()
		{
			guardStartTime = Time.timeSinceLevelLoad;
			state.Player.Data.Guard.Enable(true);
			state.Player.UIFighter.PlayGuard(false);
		}
		protected override void OnUpdate()
		{
			if (BattleManager.Data.Wave.StrikeTroop.IsAllDead)
			{
				EndGuardAction();
				return;
			}
			if (!BattleManager.UI.Root.IsGuard)
			{
				EndGuardAction();
				return;
			}
			if (!state.Player.Data.Guard.IsGuard)
			{
				EndGuardAction();
			}
			if (state.Player.Data.Wait.IsMez)
			{
				EndGuardAction();
            }
		}
		/// <summary>
		/// OnStop runs however the action stops, so the time is logged on interruption too; a guard
		/// started at 12.0 s and stopped at 15.5 s adds 3.5 s for the weapon.
		/// </summary>
		protected override void OnStop()
		{
			int weaponId = (int)state.Player.Data.Weapon.Data.Id;
			float time = Time.timeSinceLevelLoad - guardStartTime;
			BattleManager.Data.Logger.AddWeaponGuardTime(weaponId, time);
		}
		/// <summary>
		/// Turns the guard data off before ending, so it is already off when the next state runs.
		/// </summary>
		private void EndGuardAction()
		{
			state.Player.Data.Guard.Enable(false);
			EndAction();
		}
	}
}
