/*
 * On entry, shows loading, then turns on SpellSlide's list, builds it and initialises its scroll
 * view, in that order; on stop, calls SpellSlide.Destroy.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;

namespace GachaEngine
{
	[Category("GachaEngine")]
	public class SpellListAction : ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.SceneFront.TryShowLoading(true,true);
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.ListEnable();
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.Make();
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.InitScrollView();
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnStop()
		{
			Nordatro.SingletonMonoBehaviour<GachaScene>.Instance.SpellSlide.Destroy();
		}
	}
}
