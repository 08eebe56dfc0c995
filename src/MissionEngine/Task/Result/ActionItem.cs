/*
 * Result step for reward items with three modes. Check ends at once, and succeeds only when the
 * result has no items. Show and Hide each build a reward animation that OnUpdate steps once per
 * frame until it finishes.
 */
using UnityEngine;
using System.Collections;

namespace MissionEngine.Task.Result
{
	public class ActionItem : ResultActionTask
	{
		public Type type;
		
		private IEnumerator enumerator;
		
		
		public enum Type
		{
			Check,Show,Hide
		}
		
		protected override string info
		{
			get { return "Item [" + type.ToString() + "]"; }
		}
		
		protected override void OnExecute ()
		{
			if (type == Type.Check) {
				if (0 < MissionScene.Data.ResultMission.Items.Count) {
					// A result with 2 items ends false, and one with 0 items ends true.
					EndAction(false);
				}
				else {
					EndAction(true);
				}
				return;
			}
			
			switch (type) {
			case Type.Show: enumerator = ShowAction();	break;
			case Type.Hide: enumerator = HideAction(); break;
			default: enumerator = null; break;
			}
		}
		
		protected override void OnUpdate ()
		{
			// Check already ended in OnExecute, so there is nothing to step.
			if (type == Type.Check) { return; }
			
			if (enumerator != null) {
				if (!enumerator.MoveNext()) {
					enumerator = null;
				}
			}
			
			if (enumerator == null) { EndAction(); }
		}
		
		/// <summary>
		/// Waits for ShowReward to finish, then for Play's callback to clear isPlaying.
		/// </summary>
		private IEnumerator ShowAction()
		{
			var reward = MissionScene.UIResult.Item;
			
			var show = reward.ShowReward();
			while (show.MoveNext()) { yield return null; }
			
			bool isPlaying = true;
			
			reward.Play(() => { isPlaying = false; });
			
			while (isPlaying) { yield return null; }
		}
		
		private IEnumerator HideAction()
		{
			var hide = MissionScene.UIResult.Item.HideReward();
			while (hide.MoveNext()) { yield return null; }
		}
	}
}
