/*
 * Runs the war-room scene task. On first entry it shows loading and additively loads the WarRoom
 * scene, then starts the scene's own load and switches to the scene once it reports ready.
 */
using UnityEngine;
using System.Collections;
using Nordatro;
using UnityEngine.SceneManagement;

namespace WarRoom
{
	public class WarRoomAction : SceneActionTask
	{

		IEnumerator loadStart = null;
		protected override void OnExecute()
		{
			loadStart = LoadStart();
			// The first step runs here; OnUpdate advances the rest one step per frame and checks
			// readiness only after the enumerator ends.
			loadStart.MoveNext();

		}

		protected override void OnUpdate()
		{
			if (loadStart != null)
			{
				if (loadStart.MoveNext())
				{
					return;
				}
				else
				{
					loadStart = null;
				}
			}

			if (WarRoomManager.Scene.IsReady)
			{
				SwitchScene(WarRoomManager.Scene);
			}
		}

		IEnumerator LoadStart()
		{
			/// 初回開始時
			if (!SingletonMonoBehaviour<WarRoomManager>.HasInstance)
			{
				SceneFront.TryShowLoading(true, true);
				var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("WarRoom", LoadSceneMode.Additive);
				while (!load.isDone) { yield return null; }
			}

			///シーンロード開始
			WarRoomManager.Scene.LoadStart();
		}
	}
}
