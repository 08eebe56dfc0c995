/*
 * Runs the multiplayer reward step of the result screen. Check branches on whether the partner was
 * a friend. Show brings in the multi reward and the multi bonus side by side, then plays a
 * new-weapon cut-scene for each qualifying friend. Hide takes both panels out. Check ends inside
 * OnExecute, and OnUpdate skips it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Nordatro;

namespace BattleEngine.Task.Result
{
	public class ActionMulti : ResultActionTask
	{
		public enum Type
		{
			Check,
			Show,
			Hide,
		}

		public Type type;
		protected override string info { get { return "Multi [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			if( type == Type.Check ) 
			{
				if( BattleManager.Data.Friend.IsFriend )	{ EndAction( false ); }
				else										{ EndAction( true );  }
				return;
			}

			switch( type )
			{
				case Type.Show:	enumerator = ShowAction();	break;
				case Type.Hide:	enumerator = HideAction();	break;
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
			var resultShow = BattleManager.UI.Root.Battle.Result.Multi.ShowReward();
			var bonusShow  = BattleManager.UI.Root.MultiBonus.ShowBonus();
			// Both sequences advance each frame. The loop yields while either one still moves, so
			// the slower sequence decides when it ends.
			while( true )
			{
				bool isShow = false;
				if( resultShow.MoveNext() == true ){ isShow = true; }
				if( bonusShow.MoveNext()  == true ){ isShow = true; }

				if( isShow ){ yield return null; }
				else		{ break;             }
			}
			// Friends are visited in OrderUserIds order. A friend with no dropped weapon, or with
			// a weapon whose status is not New, is skipped. Each cut-scene finishes before the
			// next one starts, and an empty list plays nothing.
			for( var i = 0; i < BattleManager.Data.Friend.OrderUserIds.Count; i++ )
			{
				var userId = BattleManager.Data.Friend.OrderUserIds[ i ];
				var friend = BattleManager.Data.Friend.GetFriend( userId );
				if( friend.Drop == null || friend.Drop.Weapon == null ){ continue; }
				if( friend.Drop.Weapon.Status != DropStatus.New ){ continue; }
				var cutscene = BattleManager.UI.Root.CutScene;
				var newDrop = cutscene.WeaponNew.Play( friend.Drop.Weapon );
				while( newDrop.MoveNext() ){ yield return null; }
				
			}
		}

		private IEnumerator HideAction()
		{
			var resultHide = BattleManager.UI.Root.Battle.Result.Multi.HideReward();
			var bonusHide  = BattleManager.UI.Root.MultiBonus.HideBonus();
			while( true )
			{
				bool isHide = false;
				if( resultHide.MoveNext() == true ){ isHide = true; }
				if( bonusHide.MoveNext()  == true ){ isHide = true; }

				if( isHide ){ yield return null; }
				else		{ break;             }
			} 
		}
	}
}
