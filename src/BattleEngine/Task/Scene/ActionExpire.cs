/*
 * Waits until each enabled condition holds, meaning no drop UI entries remain and the whole strike
 * troop is torpid, and then ends. With both flags off, it ends on its first update.
 */
using LegacyNodeCanvas;
using UI = BattleEngine.UI;

namespace BattleEngine.Task.Scene
{
	public class ActionExpire : BattleActionTask
	{
		public bool completeDrop;
		public bool completeTorpidity;

		public ActionExpire () {}

		protected override string info {
			get {
				string text = "BattleExpire";
				text += "\n[Drop] " + completeDrop;
				text += "\n[Torpidity] " + completeTorpidity;
				return text;
			}
		}

		protected override void OnUpdate ()
		{
			// The action stays pending while the drop UI still has entries.
			if ( completeDrop ){
				if ( 0 < BattleManager.UI.Root.Drop.Count ) {
					return;
				}
			}

			// The action stays pending until IsAllTorpidity reports true for the strike troop.
			if ( completeTorpidity ){
				EnemyTroop troop = BattleManager.Data.Wave.StrikeTroop;
				if ( !troop.IsAllTorpidity ) {
					return;
				}
			}
			
			EndAction();
		}

	}
}
