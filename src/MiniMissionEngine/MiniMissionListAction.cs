// MiniMissionList Action.
namespace MiniMissionEngine
{
	using UnityEngine;
	using LegacyNodeCanvas;

	/// <summary>
	/// [MiniMissionリスト]
	/// MiniMissionシーンのリスト画面に推移する.
	/// </summary>
	[Category("MiniMission")]
	public class MiniMissionListAction : ActionTask
	{
		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			// ListUIを表示する.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.SetActive(true);
			// GeneralUIを表示する.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.GeneralUI.SetActive(true);
			// The empty-list popup is requested before the scroll camera is fitted, so it is
			// decided on the list built by the Make step.
			Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.ShowEmptyPopup();
			// ScrollCameraFit is a coroutine, so it runs through this task's StartCoroutine and
			// may finish after OnExecute returns.
			StartCoroutine(Menu.SceneManager<MiniMissionSceneManager>.Instance.ListUI.ScrollCameraFit());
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
