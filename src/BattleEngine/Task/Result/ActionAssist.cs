/*
 * Drives the assist reward step of the result screen. Check ends at once, branching on whether the
 * partner was a friend. Show and Hide move the reward panel and the assist bonus together, and
 * Count runs the bonus count. Check ends inside OnExecute, so OnUpdate skips it; the other types
 * build a coroutine that is stepped once per update.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Nordatro;

namespace BattleEngine.Task.Result
{
	public class ActionAssist : ResultActionTask
	{
		public enum Type
		{
			Check,
			Show,
			Hide,
			Count,
		}

		public Type type;
		protected override string info { get { return "Assist [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			if( type == Type.Check )
			{
				// Ends false when the partner is a friend and true otherwise; this result is the
				// only output of Check.
				if( BattleManager.Data.Friend.IsFriend )	{ EndAction( false ); }
				else										{ EndAction( true );  }
				return;
			}

			switch( type )
			{
				case Type.Show:		enumerator = ShowAction();	break;
				case Type.Hide:		enumerator = HideAction();	break;
				case Type.Count:	enumerator = CountAction();	break;
				default:		  	enumerator = null;			break;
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
			var resultShow = BattleManager.UI.Root.Battle.Result.Assist.ShowReward();
			var bonusShow  = BattleManager.UI.Root.MultiAssist.ShowBonus();
			// Both sequences advance in the same frame. The loop yields while either one still
			// moves and stops on the first step that advances neither, so the slower sequence
			// decides the length.
			while( true )
			{
				bool isShow = false;
				if( resultShow.MoveNext() == true ){ isShow = true; }
				if( bonusShow.MoveNext()  == true ){ isShow = true; }

				if( isShow ){ yield return null; }
				else		{ break;             }
			}

		}

		private IEnumerator HideAction()
		{
			var resultHide = BattleManager.UI.Root.Battle.Result.Assist.HideReward();
			var bonusHide  = BattleManager.UI.Root.MultiAssist.HideBonus();
			while( true )
			{
				bool isHide = false;
				if( resultHide.MoveNext() == true ){ isHide = true; }
				if( bonusHide.MoveNext()  == true ){ isHide = true; }

				if( isHide ){ yield return null; }
				else		{ break;             }
			}
		}

		private IEnumerator CountAction()
		{
			var counter = BattleManager.UI.Root.MultiAssist.CountBonus();
			while( counter.MoveNext() ){ yield return null; } 
		}
	}
}
