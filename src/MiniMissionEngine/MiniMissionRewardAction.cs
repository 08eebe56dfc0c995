// MiniMissionReward Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using LegacyNodeCanvas;

	/// <summary>
	/// [MiniMissionリワード]
	/// MiniMission報酬を受け取る処理.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionRewardAction : ActionTask
	{
		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			// RewardUI reads SelectedMission, which MiniMissionParts.RewardButton sets before it
			// sends the Reward event.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.RewardUI.Setup();
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
		}

		/// <summary>
		/// Raises the stop event.
		/// </summary>
		protected override void OnStop()
		{
		}
	}
}
