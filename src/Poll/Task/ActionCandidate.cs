/*
 * State task for a single candidate, with three modes picked by type. Load fetches the waist shot
 * for the blackboard weapon id behind the loading overlay, Show lays out the candidate panel, and
 * Hide stops the voice and waits for the panel's hide animation. Load and Hide finish when their
 * coroutine is exhausted; Show finishes on its first update.
 */
using System.Collections;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Poll.UI;

namespace Poll.Task
{
	public class ActionCandidate : PollActionTask
	{
		// 設定項目
		public Type type;

		// 内部で使用する機能
		private IEnumerator enumerator;


		// Properties
		protected override string info { get { return "Candidate" + type; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			if (type == Type.Load) {
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = LoadCandidate();
			}
			if (type == Type.Show) {
				ShowCandidate();
			}
			if (type == Type.Hide) {
				enumerator = HideCandidate();
			}
		}

		protected override void OnUpdate()
		{
			// Steps the coroutine one frame at a time; once it is done, or was never started, the
			// task ends.
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			if (enumerator == null) {
				EndAction();
			}
		}

		protected override void OnBack()
		{
			if (type == Type.Show) {
				// Back from the candidate view zeroes the chosen weapon id.
				PollManager.State.WeaponId = 0;
			}
		}


		private IEnumerator LoadCandidate()
		{
			var id = PollManager.State.WeaponId;
			var load = PollManager.Asset.LoadWaistShot(id);
			while (load.MoveNext()) {
				yield return null;
			}
		}

		private void ShowCandidate()
		{
			HideHeader();
			ClearTicket();
			Nordatro.SceneFront.TryShowLoading(false, true);
			PollManager.UI.GirlList.SetActive(false);
			PollManager.UI.Ranking.SetActive(false);
			PollManager.Scroll.SetActive(false);
			PollManager.Scroll.Girl.SetActive(false);
			PollManager.Scroll.Popular.SetActive(false);
			PollManager.UI.Candidate.SetActive(true);
			PollManager.UI.Candidate.Setup();
		}

		private IEnumerator HideCandidate()
		{
			PollManager.UI.Candidate.StopVoice();
			var candidate = PollManager.UI.Candidate;
			candidate.PlayHide();
			while (!candidate.Hidden) {
				yield return null;
			}
		}


		public enum Type
		{
			Load,
			Show,
			Hide,
		}
	}
}
