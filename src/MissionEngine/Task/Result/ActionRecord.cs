/*
 * Result step that plays the record panel's ShowRecord animation, stepped once per frame from
 * OnUpdate, and ends when it finishes; Show is the only mode.
 */
using UnityEngine;
using System.Collections;


namespace MissionEngine.Task.Result
{
	public class ActionRecord : ResultActionTask
	{
		public Type type;
		
		private IEnumerator enumerator;
		
		
		public enum Type
		{
			Show,
		}
		
		protected override string info
		{
			get { return "Record [" + type.ToString() + "]"; }
		}
		
		protected override void OnExecute ()
		{
			switch (type) {
			case Type.Show: enumerator = ShowRecord();	break;
			// Any other value leaves enumerator null, so the first update ends the action.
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
			
			if (enumerator == null) { EndAction(); }
		}
		
		private IEnumerator ShowRecord()
		{
			var show = MissionScene.UIResult.Record.ShowRecord();
			while (show.MoveNext()) { yield return null; }
		}
	}
}
