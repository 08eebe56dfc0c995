/*
 * State-machine action that marks the scene ready, then keeps running until the scene is enabled.
 */
namespace LuckyBag.Task
{
	public class ActionLoad : LuckyBagActionTask
	{
		protected override string info
		{
			get
			{
				return "Load";
			}
		}

		protected override void OnExecute()
		{
			LuckyBagManager.Scene.LoadFinish();
		}

		protected override void OnUpdate()
		{
			if (LuckyBagManager.Scene.IsEnable)
			{
				this.EndAction();
			}
		}
	}
}
