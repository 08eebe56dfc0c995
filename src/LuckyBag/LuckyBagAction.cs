/*
 * Scene task that starts the lucky bag load and switches to that scene once it reports ready.
 */
namespace LuckyBag
{
	using Nordatro;

	public class LuckyBagAction : SceneActionTask
	{
		protected override void OnExecute()
		{
			LuckyBagManager.Scene.LoadStart();
		}

		protected override void OnUpdate()
		{
			if (LuckyBagManager.Scene.IsReady)
			{
				base.SwitchScene(LuckyBagManager.Scene);
			}
		}
	}
}
