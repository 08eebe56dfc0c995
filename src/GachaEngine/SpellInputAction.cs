/*
 * Action that enables spell input on the gacha scene's SpellSlide, and plays voice 2001/46 only
 * when the previous state was SpellTop.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;

namespace GachaEngine
{
	[Category("GachaEngine")]
	public class SpellInputAction : ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.InputEnable();
			if(GachaScene.State.lastStateName == "SpellTop")
			{
				Nordatro.AudioManager.PlayVoice(2001, 46);
			}
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
		}
	}
}
