// MiniMissionMake Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using System.Collections.Generic;
	using LegacyNodeCanvas;
	using Nordatro;

	/// <summary>
	/// [MiniMissionメイク]
	/// ListUI.MakeMiniMissions()を呼び出して
	/// 画面に遷移する.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionMakeAction : ActionTask
	{
		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			// The old parts and textures are removed before building, so going back into Make does
			// not stack a second list.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.Destroy();
			Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.UnloadTexture();
			// ミニミッションをListUIで生成.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.MakeMiniMissions();
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
			// The List event waits for MiniMissionLoadedFlag, which is set outside these files
			// once the list is built.
			if (Menu.FlagManager.MiniMissionLoadedFlag) {
				// リストを確認する.
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.SendEvent(MiniMissionSceneManager.SceneSendKey.List);
			}
		}

		/// <summary>
		/// Raises the stop event.
		/// </summary>
		protected override void OnStop()
		{
			// FPSを戻す.
			Setting.SetFPS(20);
			// The flag is reset on leaving, so the next Make waits for a fresh build rather than
			// passing straight through.
			Menu.FlagManager.MiniMissionLoadedFlag = false;
		}
	}
}
