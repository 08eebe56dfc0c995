/*
 * Handles the dropped-item panel of the result screen. Check ends at once. Show brings the panel
 * in and then plays its item sequence, and Hide takes the panel out. OnUpdate skips Check, whose
 * task already ended in OnExecute.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace BattleEngine.Task.Result
{
	public class ActionItem : ResultActionTask
	{
		public enum Type
		{
			Check,
			Show,
			Hide,
		}

		public Type type;
		protected override string info { get { return "Item [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			if( type == Type.Check )
			{
				// Ends false when one or more items dropped and true when none did.
				if( 0 < BattleManager.Data.Result.Drops.Items.Count )	{ EndAction( false ); }
				else													{ EndAction( true );  }
				return;
			}

			switch( type )
			{
				case Type.Show:	enumerator = ShowAction();	break;
				case Type.Hide:	enumerator = HideAction(); break;
				default:		enumerator = null;			break;
			}
		}

		protected override void OnUpdate()
		{
			if( type == Type.Check ){ return; }

			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowAction()
		{
			var item = BattleManager.UI.Root.Battle.Result.Item;
			var show = item.ShowReward();
			while( show.MoveNext() ){ yield return null; }

			// Play starts only after the show sequence has run out, so items animate on a panel
			// that is already in place.
			var play = item.Play();
			while( play.MoveNext() ){ yield return null; }
		}

		private IEnumerator HideAction()
		{
			var hide = BattleManager.UI.Root.Battle.Result.Item.HideReward();
			while( hide.MoveNext() ){ yield return null; } 
		}
	}
}
