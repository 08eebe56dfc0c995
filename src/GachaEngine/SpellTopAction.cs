/*
 * Turns on the top view of the gacha scene's SpellSlide when the state starts.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;

namespace GachaEngine
{
	[Category("GachaEngine")]
	public class SpellTopAction : ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.TopEnable();
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
		}
	}
}
