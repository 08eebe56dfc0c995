/*
 * Starts loading the area battle scene when the task runs, then checks on each update and switches
 * to it once it reports ready.
 */
using UnityEngine;
using LegacyNodeCanvas;
using LegacyNodeCanvas.Variables;
using Nordatro;

namespace AreaBattle
{
	public class AreaBattleAction : SceneActionTask
	{
		protected override void OnExecute()
		{
			AreaBattleManager.Scene.LoadStart();
		}

		protected override void OnUpdate()
		{
			if (AreaBattleManager.Scene.IsReady)
			{
				SwitchScene(AreaBattleManager.Scene);
			}
		}
	}
}
