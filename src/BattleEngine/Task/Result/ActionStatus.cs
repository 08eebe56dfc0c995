/*
 * Runs one status animation (MVP badge, HP update or blaze-up) on the result weapon panel picked
 * by target, advancing it once per update. The action ends as soon as the animation finishes, or
 * on the first update if the panel is inactive.
 */
using LegacyNodeCanvas;
using Utage;
using UI = BattleEngine.UI;
using System.Collections;

namespace BattleEngine.Task.Result
{
	public class ActionStatus : ResultActionTask
	{
		/// <summary>
		/// The values 0 to 2 are used directly as indexes into the result weapon list.
		/// </summary>
		public enum Target {
			Fast,
			Second,
			Third
		}

		public enum Type
		{
			HP,
			MVP,
			BlazeUP
		}

		public ActionStatus.Target target;
		public ActionStatus.Type	type;

		UI.WeaponStatus weaponStatus;

		IEnumerator enumerator;

		public ActionStatus () {}

		protected override string info {
			get {
				return "State " + type.ToString() + " [" + (int)target + "]";
			}
		}

		protected override void OnExecute () 
		{
			weaponStatus = BattleManager.UI.Root.Control.Result.Weapons[(int)target];

			if ( weaponStatus.IsActive ) {
				switch( type ){
				case ActionStatus.Type.MVP:
					enumerator = ShowMVP();
					break;
				case ActionStatus.Type.HP:
					enumerator = UpdateHP();
					break;
				case ActionStatus.Type.BlazeUP:
					enumerator = ShowBlazeUp();
					break;
				default:
					enumerator = null;
					break;
				}
			}else{
				enumerator = null;
			}
		}

		protected override void OnUpdate ()
		{
			if ( !object.ReferenceEquals( enumerator, null ) ){
				if ( !enumerator.MoveNext() ){
					enumerator = null;
				}
			}

			if ( object.ReferenceEquals( enumerator, null ) ){
				EndAction();
			}
		}

		IEnumerator ShowMVP()
		{
			weaponStatus.ShowMVP();
			// A single yield makes the action end on the update after the badge is shown.
			yield return null;
		}

		IEnumerator UpdateHP()
		{
			IEnumerator update = weaponStatus.UpdateHP();
			// The panel's own animation is stepped once per update until it reports completion.
			while( update.MoveNext() ){ yield return null; }
		}

		IEnumerator ShowBlazeUp()
		{
			IEnumerator blazeUp = weaponStatus.ShowBlazeUP();
			while( blazeUp.MoveNext() ){ yield return null; }
		}
	}
}
