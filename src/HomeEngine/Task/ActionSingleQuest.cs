using Global.UI;
using Nordatro;
using Menu;

namespace HomeEngine.Task
{
	public class ActionSingleQuest : HomeActionTask
	{
		/// <summary>
		/// Single quest (story and event) is shown and multi quest hidden, so only one quest panel
		/// is visible.
		/// </summary>
		protected override void OnExecute()
		{
			HomeScene.Canvas.MoveSingleQuest();
			HomeScene.Canvas.QuestSelect.EnableEventQuest(UserManager.EnableEventQuest);
			// The header may not exist, so the tip is set only when it does.
			Manager ui = Manager.DoesInstanceExist();
			if(ui)
			{
				ui.HeaderText.SetTips(Nordatro.Data.HeaderTips.QuestSingle);
			}
		}
	}
}
