/*
 * Runs one step of the fame panel on the result screen: show, hide, a fame gauge animation, or a
 * Check that ends at once. Show, Hide and Fame each build a coroutine that OnUpdate steps once per
 * tick until it runs out.
 */
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionFame : ResultActionTask
	{
		public enum Type
		{
			Show,
			Hide,
			Fame,
			Check,
		}

		public Type type;
		protected override string info { get { return "Fame [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			// Check ends true for every battle that is not PvP, the reverse of the character
			// Check.
			if( type == Type.Check )	{ EndAction( !BattleManager.Data.Basic.IsPvP ); }
			else
			{
				switch( type )
				{
					case Type.Show:	enumerator = ShowAction();	break;
					case Type.Hide:	enumerator = HideAction();	break;
					case Type.Fame:	enumerator = FameAction();	break;
					default:		enumerator = null;			break;
				}
			}
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowAction()
		{
			var show = BattleManager.UI.Root.Battle.Result.Fame.ShowAchieve();
			while( show.MoveNext() ){ yield return null; } 
		}

		private IEnumerator HideAction()
		{
			var hide = BattleManager.UI.Root.Battle.Result.Fame.HideAchieve();
			while( hide.MoveNext() ){ yield return null; } 
		}

		private IEnumerator FameAction()
		{
			var fame = BattleManager.UI.Root.Battle.Result.Fame;
			var show = fame.ShowFame();
			while( show.MoveNext() ){ yield return null; } 

			// The Play callback clears the flag, so the task waits until the gauge animation
			// reports it has finished.
			bool isPlaying = true;
			fame.Fame.Play( () => isPlaying = false );
			while( isPlaying ) { yield return null; }
		}
	}
}
