/*
 * Leaves the guild scene to play the stored guild scenario as an epilogue: it sets the scenario id
 * and return flag, clears guild assets and loads the Utage scene asynchronously, without ending
 * the action.
 */
using System.Collections;
using Menu;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine.SceneManagement;

namespace Guild.Task
{
	public class ActionScenario : GuildActionTask
	{
		protected override string info { get { return "Scenario"; } }
		private IEnumerator enumerator;

		protected override void OnExecute ()
		{
			Nordatro.SceneFront.TryShowLoading (true, true);
			UserManager.GuildScenarioId = GuildManager.State.Scenario;
			MenuManager.scenarioType = ScenarioType.Epilogue;
			MenuManager.prologueId = null;
			MenuManager.epilogueId = UserManager.GuildScenarioId;
			UserManager.IsGuildReturn = true;
			GuildManager.Asset.Clear ();
			SceneManager.LoadSceneAsync ("Utage");
		}
	}
}
