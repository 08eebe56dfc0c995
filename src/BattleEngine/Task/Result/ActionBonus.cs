/*
 * Shows or hides the bonus panel of the result screen by stepping its coroutine once per update
 * and ending the task when it runs out. A type outside the two cases leaves the coroutine null, so
 * the first update ends the task.
 */
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionBonus : ResultActionTask
	{
		public enum Type
		{
			Show,
			Hide,
		}

		public Type type;
		protected override string info { get { return "Bonus [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			switch( type )
			{
				case Type.Show:	enumerator = ShowBonus();	break;
				case Type.Hide: enumerator = HideBonus();	break;
				default:		enumerator = null;			break;
			}
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowBonus()
		{
			var show = BattleManager.UI.Root.Battle.Result.Bonus.ShowBonus();
			while( show.MoveNext() ){ yield return null; }
		}

		private IEnumerator HideBonus()
		{
			var hide = BattleManager.UI.Root.Battle.Result.Bonus.HideBonus();
			while( hide.MoveNext() ){ yield return null; } 
		}
	}
}
