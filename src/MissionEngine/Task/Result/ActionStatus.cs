/*
 * Plays the MP update on one of three weapon status panels, picked by the target's index. OnUpdate
 * steps the panel's coroutine once per frame. An inactive panel or any type other than MP ends the
 * action on its first update.
 */
using UnityEngine;
using System.Collections;

namespace MissionEngine.Task.Result
{
	public class ActionStatus : ResultActionTask
	{
		public Target target;
		public Type type;

		
		private MissionEngine.UI.WeaponStatus weaponStatus;
		
		private IEnumerator enumerator;
		
		
		public enum Target
		{
			Fast,Second,Third
		}
		
		public enum Type
		{
			MP,
		}
		
		protected override string info
		{
			// MP with target Second gives "State MP [1]".
			get { return "State " + type.ToString() + " [" + (int)target + "]"; }
		}
		
		protected override void OnExecute ()
		{
			weaponStatus = MissionScene.UIResult.Weapons[(int)target];
			
			if (weaponStatus.IsActive) {
				switch (type) {
				case Type.MP: enumerator = UpdateMP();	break;
				default: enumerator = null; break;
				}
			}
			else {
				enumerator = null;
			}
		}
		
		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext()) {
					enumerator = null;
				}
			}
			
			if (enumerator == null) { EndAction(); }
		}
		
		private IEnumerator UpdateMP()
		{
			var update = weaponStatus.UpdateMP();
			while (update.MoveNext()) { yield return null; }
		}
	}
}
