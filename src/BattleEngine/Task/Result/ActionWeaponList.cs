/*
 * Slides the result weapon list in or out by stepping the list's InList or OutList enumerator once
 * per update. The action ends when the chosen animation finishes.
 */
using LegacyNodeCanvas;
using System.Collections;

namespace BattleEngine.Task.Result
{
	public class ActionWeaponList : ResultActionTask
	{
		public enum Type {
			In,
			Out
		}

		public ActionWeaponList.Type type;

		IEnumerator enumerator;

		public ActionWeaponList () {}

		protected override string info {
			get {
				return "WeaponList [" + type.ToString() + "]";
			}
		}

		protected override void OnExecute ()
		{
			switch( type ){
			case Type.In:
				enumerator = InAction();
				break;
			case Type.Out:
				enumerator = OutAction();
				break;
			default:
				// With no known type the enumerator stays null, so the first update ends the
				// action.
				enumerator = null;
				break;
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

		IEnumerator InAction()
		{
			BattleEngine.UI.WeaponList list = BattleManager.UI.Root.Control.Result.Weapons;
			IEnumerator action = list.InList();
			while( action.MoveNext() ){
				yield return null;
			}
		}

		IEnumerator OutAction()
		{
			BattleEngine.UI.WeaponList list = BattleManager.UI.Root.Control.Result.Weapons;
			IEnumerator action = list.OutList();
			while( action.MoveNext() ){
				yield return null;
			}
		}
	}
}
