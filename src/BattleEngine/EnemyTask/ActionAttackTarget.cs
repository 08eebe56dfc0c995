/*
 * Turns the enemy's aim on when the main player still has HP. When the player's HP is empty, it
 * sets SkipBlink instead, so ActionAttackNotice fails without flashing, and it leaves LookTarget
 * unchanged.
 */
using UnityEngine;
using BattleEngine.UI;
using LegacyNodeCanvas;

namespace BattleEngine.EnemyTask
{
	public class ActionAttackTarget : EnemyActionTask
	{
		override protected string info {
			get {
				return "AttackTarget";
			}
		}

		protected override void OnExecute ()
		{
            Player player = BattleManager.Data.Players.MainPlayer;
            if (player.Data.Weapon.Data.HpEmpty) {
				state.SkipBlink = true;
                }
			else {
				state.LookTarget = true;
			}

			EndAction ();
		}

	}
}
