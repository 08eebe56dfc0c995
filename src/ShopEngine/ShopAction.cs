/*
 * Starts loading the shop scene when the node runs, then switches to that scene once ShopScene
 * reports it ready.
 */
using UnityEngine;
using Nordatro;

namespace ShopEngine
{
	[LegacyNodeCanvas.Category("SceneManager")]
	public class ShopAction : SceneActionTask
	{
		protected override void OnExecute()
		{
			ShopManager.Scene.LoadStart();
		}

		protected override void OnUpdate()
		{
			if(ShopManager.Scene.IsReady)
			{
				SwitchScene(ShopManager.Scene);
			}
		}
	}
}
