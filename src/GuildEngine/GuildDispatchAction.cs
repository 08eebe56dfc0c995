/*
 * Guild node-canvas action that picks the guild screen to enter after loading. OnExecute reads the
 * scene manager's cached MyGuild, records whether a battle is pending or running, and decides
 * whether the prologue scenario should play; OnUpdate then sends one scene event per call:
 * Scenario first, BattleTop next, otherwise Top.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildDispatchAction : LegacyNodeCanvas.ActionTask
    {
        string scenarioId = string.Empty;
        int matchingTime, battleEndTime;
        bool isScenario;

        protected override void OnExecute()
        {
            isScenario = false;
            var guild = SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild;
            matchingTime = guild.time_until_next_battle;
            battleEndTime = guild.battle_time_left;
            // IsBattle is true when either timer is positive; e.g. 0 until the next battle with
            // 120 left gives true, both 0 gives false.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.IsBattle = matchingTime > 0 || battleEndTime > 0;
            Menu.UserManager.GuildScenarioId = guild.prologue_scenario_sheet_name;
            scenarioId = Menu.UserManager.GuildScenarioId;
            if (!string.IsNullOrEmpty(scenarioId))
            {
                var scenarioList = GameData.GuildScenarioList;
                // An id missing from GuildScenarioList counts as true; a listed id takes its
                // stored bool.
                isScenario = scenarioList.ContainsKey(scenarioId) ? scenarioList[scenarioId] : true;
            }
        }

        protected override void OnUpdate()
        {
            if (isScenario) 
                SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Scenario);
            else if (SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.IsBattle)
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.BattleTop);
            else
            {
                var front = SingletonMonoBehaviour<SceneFront>.Instance;
                // The tutorial popup needs both a SceneFront instance and a scenario id; the Top
                // event is sent either way.
                if(front && !string.IsNullOrEmpty(scenarioId))
                    front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_guild);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Top);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
