/*
 * Shows the spell result panel before running its reward action, and hides the panel when the
 * state stops.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Menu;

namespace GachaEngine
{
	[Category("GachaEngine")]
	public class SpellResultAction : ActionTask
	{
		protected override void OnExecute()
		{
			GachaScene.UIFront.SpellResult.SetActive(true);
			GachaScene.UIFront.SpellResult.ExecuteRewardAction();
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
			GachaScene.UIFront.SpellResult.SetActive(false);
		}
	}
}
