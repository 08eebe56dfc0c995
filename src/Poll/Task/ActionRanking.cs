/*
 * State task for the ranking view. Load hides the ballot, fetches the ranking from the server and
 * waits for both the response and the ballot's hide animation. It then shows the ranking and fills
 * the header and scroll with it. Show only redisplays the view and ends on its first update, and
 * back from it sends the Ballot event.
 */
using System.Collections;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Poll.UI;

namespace Poll.Task
{
	public class ActionRanking : PollActionTask
	{
		// 設定項目
		public Type type;

		// 内部で使用する機能
		private IEnumerator enumerator;


		// Properties
		protected override string info { get { return "Ranking" + type; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			if (type == Type.Load) {
				Nordatro.SceneFront.TryShowLoading(true, true);
				enumerator = LoadRanking();
			}
			if (type == Type.Show) {
				ShowRanking();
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
			if (type == Type.Show) {
				PollManager.State.SendEvent(EventKey.Ballot);
			}
		}


		private IEnumerator LoadRanking()
		{
			PollManager.UI.Ballot.Hide();
			Model.VoteRanking ranking = null;
			ApiCall.GetVoteRanking((res) => {
				ranking = res;
			});
			// Only a non-null response ends this wait.
			while (ranking == null) {
				yield return null;
			}
			while (PollManager.UI.Ballot.IsActive) {
				yield return null;
			}
			// ShowRanking first runs Setup without data; the calls below then fill the view with
			// the fetched ranking.
			ShowRanking();
			PollManager.UI.Ranking.Setup(ranking);
			PollManager.Scroll.Popular.Setup(ranking);
			PollManager.Scroll.ResetScrollPosition();
		}

		private void ShowRanking()
		{
			ShowHeader();
			Nordatro.SceneFront.TryShowLoading(false, true);
			PollManager.UI.Ballot.SetActive(false);
			PollManager.UI.Candidate.SetActive(false);
			PollManager.UI.Ranking.SetActive(true);
			PollManager.UI.Ranking.Setup();
			PollManager.Scroll.SetActive(true);
			PollManager.Scroll.Popular.SetActive(true);
		}


		public enum Type
		{
			Load,
			Show,
		}
	}
}
