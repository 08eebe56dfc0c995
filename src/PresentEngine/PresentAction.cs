/*
 * Scene-manager task that starts loading the present scene when it executes. It switches to that
 * scene on the first update where the scene reports ready, which is the first update, since
 * IsReady always returns true.
 */
using UnityEngine;
using Nordatro;

namespace PresentEngine
{
	[LegacyNodeCanvas.Category("SceneManager")]
	public class PresentAction : SceneActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<PresentScene>.Instance.LoadStart();
		}

		protected override void OnUpdate()
		{
			if(SingletonMonoBehaviour<PresentScene>.Instance.IsReady) {
				SwitchScene(SingletonMonoBehaviour<PresentScene>.Instance);
			}
		}
	}
}
