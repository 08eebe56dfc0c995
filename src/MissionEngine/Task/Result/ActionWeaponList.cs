/*
 * Moves the result weapon list in or out. OnUpdate steps its InList or OutList coroutine once per
 * frame and ends the action when that coroutine finishes.
 */
using UnityEngine;
using System.Collections;

namespace MissionEngine.Task.Result
{
	public class ActionWeaponList : ResultActionTask
	{
		public Type type;
		
		private IEnumerator enumerator;
		
		
		public enum Type
		{
			In,Out,
		}
		
		protected override string info
		{
			get { return "WeaponList [" + type.ToString() + "]"; }
		}
		
		protected override void OnExecute ()
		{
			
			switch (type) {
			case Type.In: enumerator = InAction();	break;
			case Type.Out: enumerator = OutAction();	break;
			// Unmatched types leave enumerator null, so the first update ends the action.
			default: enumerator = null; break;
			}
		}
		
		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext()) {
					enumerator = null;
				}
			}
			
			// This runs in the same update where MoveNext returns false, so no extra frame passes.
			if (enumerator == null) { EndAction(); }
		}
		
		private IEnumerator InAction()
		{
			var list = MissionScene.UIResult.Weapons;
			
			var action = list.InList();
			while (action.MoveNext()) { yield return null; }
		}
		
		private IEnumerator OutAction()
		{
			var list = MissionScene.UIResult.Weapons;
			
			var action = list.OutList();
			while (action.MoveNext()) { yield return null; }
		}
	}
}
