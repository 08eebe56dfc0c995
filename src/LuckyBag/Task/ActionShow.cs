/*
 * Action that shows the topic path and back button when it starts.
 */
namespace LuckyBag.Task
{
	public class ActionShow : LuckyBagActionTask
	{
		protected override string info
		{
			get
			{
				return "Show";
			}
		}

		protected override void OnExecute()
		{
			LuckyBagManager.UI.ActiveTopicPath(true);
			LuckyBagManager.UI.ActiveBackButton(true);
		}
	}
}
