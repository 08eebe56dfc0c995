/*
 * Resets the scene to an idle standby. Entering hides or destroys the list, matching, ready,
 * select, numbers and room-list UIs, hides the event background and the world map and turns off
 * the map's blur. It also clears loaded assets, resets the matching creation flag and zeroes the
 * quest room. Each tick it changes state to Select once the manager's startFlag is set, and
 * leaving sets the frame rate to 20.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestStandbyAction : ActionTask
	{
		protected override void OnExecute ()
		{
			MultiQuestSceneManager.Instance.ListUI.DestroyQuests();
			MultiQuestSceneManager.Instance.ListUI.RootEnable(false);
			MultiQuestSceneManager.Instance.AreaListUI.SetActive(false);
			MultiQuestSceneManager.Instance.AdventListUI.SetActive(false);
			MultiQuestSceneManager.Instance.QuestListUI.SetActive(false);
			MultiQuestSceneManager.Instance.GeneralUI.HeaderEnable(false);
			MultiQuestSceneManager.Instance.MatchingUI.RootEnable(false);
			MultiQuestSceneManager.Instance.MatchingUI.Destroy();
			MultiQuestSceneManager.Instance.MatchingUI.OnCancel();
			MultiQuestSceneManager.Instance.ReadyUI.RootEnable(false);
			MultiQuestSceneManager.Instance.ReadyUI.DestroyDragView();
			MultiQuestSceneManager.Instance.SelectUI.RootEnable(false);
			MultiQuestSceneManager.Instance.NumbersUI.RootEnable(false);
			MultiQuestSceneManager.Instance.RoomListUI.RootEnable(false);
			MultiQuestSceneManager.Instance.EventBG.SetActive(false);
			MultiQuestSceneManager.Instance.WorldMap.SetActive(false);
			MultiQuestSceneManager.Instance.WorldMap.SetBlur(false);
			MultiQuestSceneManager.Asset.Clear();
			MultiQuestSceneManager.Instance.MatchingUI.Creating = false;
			// BattleLoad passes GameData.QuestRoom when it reports room status, so this value is
			// what a later battle load would send.
			GameData.QuestRoom = 0;
		}

		protected override void OnUpdate ()
		{
			MultiQuestSceneManager.TryAction(manager =>
			{

				if(manager.startFlag)
				{
					manager.StateChange(MultiQuestSceneManager.SceneSendKey.Select);
				}
			});
		}

		protected override void OnStop ()
		{
			Setting.SetFPS(20);
		}
	}
}
