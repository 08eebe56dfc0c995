/*
 * Idle state task. It turns off every poll canvas and panel, stops the candidate voice, and clears
 * the state machine variables, data and assets. It then waits until the scene reports it is
 * loading.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Poll.Task
{
	public class ActionStandby : PollActionTask
	{
		// Properties
		protected override string info { get { return "Standby"; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			ShowHeader();
			PollManager.UI.SetActive(false);
			PollManager.UI.Ballot.SetActive(false);
			PollManager.UI.Candidate.SetActive(false);
			PollManager.UI.GirlList.SetActive(false);
			PollManager.UI.Ranking.SetActive(false);
			PollManager.Front.SetActive(false);
			PollManager.Front.Menu.SetActive(false);
			PollManager.Front.Sort.SetActive(false);
			PollManager.Front.VoteConfirm.SetActive(false);
			PollManager.Front.VoteResult.SetActive(false);
			PollManager.Scroll.SetActive(false);
			PollManager.Scroll.Girl.SetActive(false);
			PollManager.Scroll.Popular.SetActive(false);

			PollManager.UI.Candidate.StopVoice();
			PollManager.State.Clear();
			PollManager.Data.Clear();
			PollManager.Asset.Clear();
		}

		protected override void OnUpdate()
		{
			if (PollManager.Scene.IsLoad) {
				EndAction();
			}
		}

		/// <summary>
		/// Only the UI and front roots come back on; their panels stay off until later tasks enable
		/// them.
		/// </summary>
		protected override void OnStop()
		{
			PollManager.UI.SetActive(true);
			PollManager.Front.SetActive(true);
		}
	}
}
