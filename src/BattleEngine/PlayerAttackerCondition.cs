/*
 * Passes when the player's main role matches isAttacker; with no player the role counts as not
 * main, so isAttacker false then passes.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerAttackerCondition : PlayerConditionTask
	{
		public bool isAttacker = true;
		protected override string info
		{
			get { return isAttacker ? "Attacker?" : "NotAttacker?"; }
		}
		protected override bool OnCheck() {
            bool isMain = state.Player == null ? false : state.Player.Data.Roll.IsMain();
			return (isMain == isAttacker);
		}
	}
}
