/*
 * Moves the home canvas to the multi quest view and sets the header tip for choosing a multi
 * friend.
 */
using HomeEngine.UI;
using Global.UI;

namespace HomeEngine.Task
{
	public class ActionMultiQuest : HomeActionTask
	{
		protected override string info { get { return "MultiQuest"; } }
		protected override void OnExecute()
		{
			HomeScene.Canvas.MoveMultiQuest();
			Manager.TryAction((Manager manager) => {
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiFriendSelect);
			});
		}
	}
}
