/*
 * Guild node-canvas action that sets MenuManager to quest 1 with UserManager.GuildScenarioId as
 * epilogue and no prologue, flags IsGuildReturn, shows loading and loads the Utage scene.
 */
using Nordatro;
using Menu;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
	public class GuildScenarioAction : LegacyNodeCanvas.ActionTask 
    {
		protected override void OnExecute()
		{
            MenuManager.questId = 1;
            MenuManager.scenarioType = ScenarioType.Epilogue;
            MenuManager.prologueId = null;
            MenuManager.epilogueId = UserManager.GuildScenarioId;
            UserManager.IsGuildReturn = true;
            Nordatro.SceneFront.TryShowLoading(true, true);
            UnityEngine.Application.LoadLevel("Utage");
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}
	}
}
