/*
 * State task for the ballot top screen. It hides the list, ranking and scroll views, shows the
 * menu and ballot panel, fills the panel and plays the voting menu voice.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;
using Poll.UI;

namespace Poll.Task
{
	public class ActionBallot : PollActionTask
	{
		// Properties
		protected override string info { get { return "Ballot"; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			PollManager.UI.GirlList.SetActive(false);
			PollManager.UI.Ranking.SetActive(false);
			PollManager.Scroll.SetActive(false);
			PollManager.Scroll.Girl.SetActive(false);
			PollManager.Scroll.Popular.SetActive(false);
			PollManager.Front.Menu.SetActive(true);
			PollManager.UI.Ballot.SetActive(true);
			PollManager.UI.Ballot.Setup();
			MenuVoice.Play("menu_vote");
		}

		/// <summary>
		/// Never calls EndAction, so the task runs until an event leaves the state.
		/// </summary>
		protected override void OnUpdate()
		{
		}

		protected override void OnBack()
		{
			SceneManager.TrySendEvent(SceneSendKey.Home);
		}
	}
}
