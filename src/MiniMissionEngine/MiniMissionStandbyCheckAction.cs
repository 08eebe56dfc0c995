// MiniMissionStandbyCheck Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using LegacyNodeCanvas;

	/// <summary>
	/// [MiniMissionスタンバイチェック]
	/// MiniMissionシーンのスタンバイ確認処理.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionStandbyCheckAction : ActionTask
	{
		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
			// 起動時にStandbyに行っても処理には何も影響はない.
			// 処理が終わり差し替わったシーンにて使われることを想定.
			if (Menu.SceneManager<MiniMissionSceneManager>.Instance.startFlag == false) {
				// The state name is compared to avoid sending Standby again while already in
				// Standby, which would restart that state.
				if (Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.CurrentStateName != "Standby") {
					// スタンバイ画面.
					Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent(MiniMissionSceneManager.SceneSendKey.Standby);
				}
			}
		}

		/// <summary>
		/// Raises the stop event.
		/// </summary>
		protected override void OnStop()
		{
		}
	}
}
