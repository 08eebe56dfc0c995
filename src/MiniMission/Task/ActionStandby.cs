/*
 * Hides every mini-mission canvas and clears the cached data and assets, then keeps running until
 * the scene reports it is loading, which ends the action.
 */
using UnityEngine;

namespace MiniMission.Task
{
	public class ActionStandby : MiniMissionActionTask
	{
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute()
		{
			MiniMissionManager.UI.SetActive(false);
			MiniMissionManager.Scroll.SetActive(false);
			MiniMissionManager.Front.SetActive(false);
			MiniMissionManager.Front.RewardPopup.SetActive(false);

			MiniMissionManager.Data.Clear();
			MiniMissionManager.Asset.Clear();
		}

		protected override void OnUpdate()
		{
			if (MiniMissionManager.Scene.IsLoad)
				EndAction();
		}
	}
}
