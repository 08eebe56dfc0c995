/*
 * Shows the record panel of the result screen. Show is the only type; its coroutine is stepped
 * once per update, and the task ends when it runs out.
 */
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionRecord : ResultActionTask
	{
		public enum Type
		{
			Show,
		}

		public Type type;
		protected override string info { get { return "Record [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			switch( type )
			{
				case Type.Show:	enumerator = ShowRecord();	break;
				// A value outside the enum leaves the coroutine null, so the first update ends the
				// task.
				default:		enumerator = null;			break;
			}
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowRecord()
		{
			var show = BattleManager.UI.Root.Battle.Result.Record.ShowRecord();
			while( show.MoveNext() ){ yield return null; } 
		}
	}
}
