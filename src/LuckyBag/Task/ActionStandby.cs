/*
 * Action that hides the topic path and back button, then finishes once a scene load has started.
 */
namespace LuckyBag.Task
{
	public class ActionStandby : LuckyBagActionTask
	{
		protected override string info
		{
			get
			{
				return "Standby";
			}
		}

		protected override void OnExecute()
		{
			LuckyBagManager.UI.ActiveTopicPath(false);
			LuckyBagManager.UI.ActiveBackButton(false);
		}

		protected override void OnUpdate()
		{
			if (LuckyBagManager.Scene.IsLoad)
			{
				this.EndAction();
			}
		}
	}
}
