/*
 * Handles the first-clear item popup. Check branches on whether any reward drops exist. Show opens
 * the popup and waits for it to close.
 */
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionFirstItem : ResultActionTask
	{
		public enum Type
		{
			Check,
			Show,
		}

		public Type type;
		protected override string info { get { return "FirstItem [" + type.ToString() + "]"; } }

		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			if( type == Type.Check )
			{
				// Ends false when at least one reward was dropped and true when the list is empty.
				if( 0 < BattleManager.Data.Result.Drops.Rewards.Count )	{ EndAction( false ); }
				else														{ EndAction( true );  }
				return;
			}
			else if( type == Type.Show ) { enumerator = ShowAction(); }
		}

		protected override void OnUpdate()
		{
			if( type == Type.Check ){ return; }

			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ShowAction()
		{
			var clearItem = BattleManager.UI.Root.ClearItem;
			clearItem.ShowPopup();
			// Waits while the popup stays active, then deactivates the whole item view.
			while( clearItem.Popup.IsActive ) { yield return null; }
			clearItem.SetActive( false );

		}
	}
}
