/*
 * Scene-graph action that starts loading the supply scene when it runs. It then polls each update
 * and switches to that scene once SupplyScene reports IsReady.
 */
using UnityEngine;

using LegacyNodeCanvas;
using LegacyScriptActions;

using AssetLoad;

using SupplyEngine;
using Nordatro;

namespace SupplyEngine 
{
    #region ActionTask
	[Category("SceneManager")]
	public class SupplyAction : SceneActionTask
	{
		protected override void OnExecute()
		{
            SupplyScene.Instance.LoadStart();
		}
		protected override void OnUpdate()
		{
            if (SupplyScene.Instance.IsReady)
            {
                SwitchScene(SupplyScene.Instance);
            }
		}
	}
    #endregion ActionTask
}
