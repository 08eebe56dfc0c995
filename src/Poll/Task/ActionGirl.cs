/*
 * State task for the candidate list. Load hides the ballot, loads every candidate icon and waits
 * for the ballot to finish hiding. It then shows the list, builds the rarity groups and sets up
 * the scroll. List only shows the existing list and ends on its first update, and back from it
 * sends the Ballot event.
 */
using System.Collections;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Poll.UI;

namespace Poll.Task
{
	public class ActionGirl : PollActionTask
	{
		// 設定項目
		public Type type;

		// 内部で使用する機能
		private IEnumerator enumerator;


		// Properties
		protected override string info { get { return "Girl" + type; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			if (type == Type.Load) {
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = LoadGirl();
			}
			if (type == Type.List) {
				ListGirl();
			}
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			if (enumerator == null) {
				EndAction();
			}
		}

		protected override void OnBack()
		{
			if (type == Type.List) {
				PollManager.State.SendEvent(EventKey.Ballot);
			}
		}


		private IEnumerator LoadGirl()
		{
			PollManager.UI.Ballot.Hide();
			var loadIcon = PollManager.Asset.LoadAllGirlIcon();
			while (loadIcon.MoveNext()) {
				yield return null;
			}
			// Ballot deactivates itself once its hide animation ends, so this wait lasts until the
			// animation is over.
			while (PollManager.UI.Ballot.IsActive) {
				yield return null;
			}
			ListGirl();
			// The groups are rebuilt from the current sort before the scroll list is filled.
			PollManager.Data.CreateSortGirls();
			PollManager.Scroll.Girl.Setup();
			PollManager.Scroll.ResetScrollPosition();
		}

		private void ListGirl()
		{
			ShowHeader();
			Nordatro.SceneFront.TryShowLoading(false, true);
			PollManager.UI.Ballot.SetActive(false);
			PollManager.UI.Candidate.SetActive(false);
			PollManager.UI.GirlList.SetActive(true);
			PollManager.UI.GirlList.Setup();
			PollManager.Scroll.SetActive(true);
			PollManager.Scroll.Girl.SetActive(true);
		}


		public enum Type
		{
			Load,
			List,
		}
	}
}
