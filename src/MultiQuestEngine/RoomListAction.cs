/*
 * Shows the room list for the current multi select type and sets the list-entry header tip. It
 * shows the blurred world map, hides the event background and disables the front camera. Leaving
 * re-enables the front camera, then hides and destroys the room list.
 */
using Nordatro;
using Global.UI;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class RoomListAction : ActionTask
	{
		protected override void OnExecute ()
		{
			MultiQuestSceneManager.Instance.RoomListUI.RootEnable(true);
			MultiQuestSceneManager.Instance.GeneralUI.SetHeader("討滅作戦");

			// Only "Normal" and "Higher" set up the list; any other value leaves the root enabled
			// without a setup call.
			switch (GameData.MultiSelectType)
			{
				case "Normal":
					MultiQuestSceneManager.Instance.RoomListUI.Setup("Normal");
					break;
				case "Higher":
					MultiQuestSceneManager.Instance.RoomListUI.Setup("Higher");
					break;
			}
			Nordatro.SingletonMonoBehaviour<Manager>.TryAction(manager =>
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiListEntry);
			});

			//StandbyOff
			MultiQuestSceneManager.Instance.WorldMap.SetActive(true);
			MultiQuestSceneManager.Instance.WorldMap.SetBlur(true);
			MultiQuestSceneManager.Instance.EventBG.SetActive(false);
			MultiQuestSceneManager.Instance.FrontCameraEnable(false);
        }

		protected override void OnUpdate ()
		{
			
		}

		protected override void OnStop ()
		{
			MultiQuestSceneManager.Instance.FrontCameraEnable(true);
			MultiQuestSceneManager.Instance.RoomListUI.RootEnable(false); 
			MultiQuestSceneManager.Instance.RoomListUI.Destroy();
        }
	}
}
