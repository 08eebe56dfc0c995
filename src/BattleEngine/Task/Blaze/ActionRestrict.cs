/*
 * Gates the blaze. It fails when any enemy in the strike troop reports IsTargetAttack, and it
 * succeeds otherwise, including when the troop has no enemies.
 */
using UnityEngine;
using System.Linq;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionRestrict : BlazeActionTask
	{
		override protected string info {
			get {
				return "Restrict";
			}
		}


		protected override void OnExecute ()
		{
			EnemyTroop troop = BattleManager.Data.Wave.StrikeTroop;
			if (0 < troop.Enemies.Where (enemy => enemy.IsTargetAttack()).Count ()) {
				// 一度でも Aim したら ブレイズ撃てない
				EndAction (false);
			} else {
				EndAction (true);
			}
		}

	}
}
