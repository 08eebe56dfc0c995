using Global.UI;
using Nordatro;
using Menu;

namespace HomeEngine.Task
{
	public class ActionSingleQuest : HomeActionTask
	{
		/// <summary>
		/// Single quest is shown and multi quest hidden, so only one quest panel is visible.
		/// </summary>
		protected override void OnExecute()
		{
			HomeScene.Canvas.SetHomeTop(true);
			HomeScene.Canvas.SetQuestSelect(true);
			HomeScene.Canvas.SetSingleQuest(true);
			HomeScene.Canvas.SetMultiQuest(false);
			HomeScene.Canvas.SingleQuest.Setup();
			HomeScene.Canvas.SingleQuest.EnableEventQuest(UserManager.EnableEventQuest);
			// The header may not exist, so the tip is set only when it does.
			Manager ui = Manager.DoesInstanceExist();
			if(ui)
			{
				ui.HeaderText.SetTips(Data.HeaderTips.QuestSingle);
			}
		}
	}
}
