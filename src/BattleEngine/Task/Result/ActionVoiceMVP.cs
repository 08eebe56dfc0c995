/*
 * Plays the voice of the top-ranked player's weapon, the lowest Order, and ends at once; with no
 * players it only ends.
 */
using System.Linq;
using LegacyNodeCanvas;
using UnityEngine;

namespace BattleEngine.Task.Result
{
	public class ActionVoiceMVP : ResultActionTask
	{
		public ActionVoiceMVP () {}

		protected override void OnExecute ()
		{
			ResultPlayer[] players = BattleManager.Data.Result.Players.OrderBy( p => p.Order ).ToArray();
			if ( 0 < players.Length ) {
				var weaponId = (int)players[0].Battle.Data.Weapon.Data.WeaponId;
				Nordatro.WeaponVoice.PlayOverlap( weaponId, 25, false, null, null );
			}

			EndAction();
		}
	}
}
