/*
 * Plays one step of the achievement panel on the battle result screen, chosen by type: show or
 * hide the panel, or show the rank or ruby gauge and run its animation. OnExecute only builds the
 * coroutine. OnUpdate advances it one step per tick and ends the task when it runs out, or at once
 * if no coroutine was chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.Task.Result
{
	public class ActionAchieve : ResultActionTask
	{
		public enum Type
		{
			Show,
			Hide,
			Rank,
			Ruby,
		}

		public Type type;
		protected override string info { get { return "Achieve [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			switch( type )
			{
				case Type.Show: enumerator = ShowAction();	break;
				case Type.Hide:	enumerator = HideAction();	break;
				case Type.Rank:	enumerator = RankAction();	break;
				case Type.Ruby: enumerator = RubyAction();	break;
				default:		enumerator = null;			break;
			}
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowAction()
		{
			var show = BattleManager.UI.Root.Battle.Result.Achieve.ShowAchieve();
			while( show.MoveNext() ){ yield return null; } 
		}

		private IEnumerator HideAction()
		{
			var hide = BattleManager.UI.Root.Battle.Result.Achieve.HideAchieve();
			while( hide.MoveNext() ){ yield return null; } 
		}

		private IEnumerator RankAction()
		{
			var achieve = BattleManager.UI.Root.Battle.Result.Achieve;
			var show = achieve.ShowRank();
			while( show.MoveNext() ){ yield return null; } 

			// The Play callback clears this flag. Waiting on it, and then on IsEffect, keeps the
			// task alive until both the exp animation and any effect it started have finished.
			bool isPlaying = true;
			achieve.Exp.Play( () => isPlaying = false );
			while( isPlaying ) { yield return null; }
			while( achieve.Exp.IsEffect ) { yield return null; }
		}

		private IEnumerator RubyAction()
		{
			var achieve = BattleManager.UI.Root.Battle.Result.Achieve;
			var show = achieve.ShowRuby();
			while( show.MoveNext() ){ yield return null; } 

			bool isPlaying = true;
			achieve.Ruby.Play( () => isPlaying = false );
			while( isPlaying ) { yield return null; }
		}
	}
}
