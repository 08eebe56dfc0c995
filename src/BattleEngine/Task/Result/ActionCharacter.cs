/*
 * Shows or hides the character panel of the result screen, or, with Check, ends at once with the
 * PvP flag as its result.
 */
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionCharacter : ResultActionTask
	{
		public enum Type
		{
			Show,
			Hide,
			Check,
		}

		public Type type;
		protected override string info { get { return "Character [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			// Check ends true for PvP battles and false otherwise, before any coroutine is built.
			if( type == Type.Check )	{ EndAction( BattleManager.Data.Basic.IsPvP ); }
			else
			{
				switch( type )
				{
					case Type.Show:	enumerator = ShowAction();	break;
					case Type.Hide:	enumerator = HideAction();	break;
					default:		enumerator = null;			break;
				}
			}
		}

		protected override void OnUpdate()
		{
			// Advances the chosen sequence one step per tick and ends the task when it runs out or
			// when none was chosen.
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowAction()
		{
			var show = BattleManager.UI.Root.Battle.Result.Character.ShowCharacter();
			while( show.MoveNext() ){ yield return null; } 
		}

		private IEnumerator HideAction()
		{
			var hide = BattleManager.UI.Root.Battle.Result.Character.HideCharacter();
			while( hide.MoveNext() ){ yield return null; } 
		}
	}
}
