/*
 * Check ends with false when the player has weapon drops and true when there are none, which lets
 * the graph branch. Show and Hide play the reward panel's animation one step per update and end
 * when it finishes.
 */
using LegacyNodeCanvas;
using System.Collections;

namespace BattleEngine.Task.Result
{
	public class ActionWeapon : ResultActionTask
	{
		public enum Type {
			Check,
			Show,
			Hide
		}

		public ActionWeapon.Type type;

		IEnumerator enumerator;

		public ActionWeapon () {}

		protected override string info {
			get {
				return "Weapon [" + type.ToString() + "]";
			}
		}
		
		protected override void OnExecute ()
		{
			if ( type == Type.Check ) {
				if ( 0 < BattleManager.Data.Result.Drops.Weapons.Count ) {
					EndAction( false );
				}
				else {
					EndAction( true );
				}
			}else{
				switch( type ){
				case Type.Show:
					enumerator = ShowAction();
					break;
				case Type.Hide:
					enumerator = HideAction();
					break;
				default:
					enumerator = null;
					break;
				}
			}
		}

		protected override void OnUpdate ()
		{
			// Check already ended inside OnExecute, so there is nothing to advance.
			if ( type == Type.Check ) return;

			if ( !object.ReferenceEquals( enumerator, null ) ){
				if ( !enumerator.MoveNext() ){
					enumerator = null;
				}
			}

			if ( object.ReferenceEquals( enumerator, null ) ){
				EndAction();
			}
		}

		IEnumerator ShowAction()
		{
			// NOTE: 武器ドロップ表示
			BattleEngine.UI.RewardWeapon reward = BattleManager.UI.Root.Battle.Result.Weapon;
			IEnumerator show = reward.ShowReward();
			// ShowReward runs to completion before Play starts, so the two animations never
			// overlap.
			while( show.MoveNext() ){ yield return null; }
			IEnumerator play = reward.Play();
			while( play.MoveNext() ){ yield return null; }
		}

		IEnumerator HideAction()
		{
			IEnumerator hide = BattleManager.UI.Root.Battle.Result.Weapon.HideReward();
			// The hide animation is advanced one step per update; the action ends when it
			// completes.
			while( hide.MoveNext() ){ yield return null; }
		}
	}
}
