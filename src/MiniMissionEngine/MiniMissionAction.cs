	/// <summary>
	/// [MiniMission]
	/// FSMアクションタスクのクラス.
	/// </summary>
	namespace MiniMissionEngine
	{
		using UnityEngine;
		using Nordatro;

		/// <summary>
		/// [MiniMission]
		/// MiniMissionシーンの遷移を実行する.
		/// </summary>
		[LegacyNodeCanvas.Category("SceneManager")]
		public class MiniMissionAction : Nordatro.SceneActionTask
		{

			/// <summary>
			/// Raises the execute event.
			/// </summary>
			protected override void OnExecute()
			{
				// ロード開始.
				Nordatro.SingletonMonoBehaviour<MiniMissionScene>.Instance.LoadStart();
			}

			/// <summary>
			/// Raises the update event.
			/// </summary>
			protected override void OnUpdate()
			{
				// MiniMissionシーンが準備できていれば.
				if (Nordatro.SingletonMonoBehaviour<MiniMissionScene>.Instance.IsReady) {
					// シーンを遷移させる
					SwitchScene(Nordatro.SingletonMonoBehaviour<MiniMissionScene>.Instance);
				}
			}
		}
	}
