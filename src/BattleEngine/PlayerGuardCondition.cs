/*
 * Passes while the UI guard input is held and the strike troop is not all dead.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine
{
    [Category("BattleEngine/Player")]
	public class PlayerGuardCondition : PlayerConditionTask
	{
		protected override string info
		{
			get { return "Guard?"; }
		}
		protected override bool OnCheck() {
			if (BattleManager.UI.Root.IsGuard && !BattleManager.Data.Wave.StrikeTroop.IsAllDead)
				return true;

			return false;
		}
	}
}
