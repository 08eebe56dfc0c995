/*
 * Each frame, this writes the area battle timer's remaining time to the quest menu. If a second
 * read of the timer gives a different value, it writes the newer value again.
 */
using AreaBattle;

namespace HomeEngine.Task
{
	public class ActionPvpTimer : HomeActionTask
	{
		protected override string info
		{ get { return "PvPTimer"; } }

		protected override void OnUpdate()
		{
			var timer = AreaBattleData.Timer;

			var ui = HomeScene.Canvas.QuestMenu;
			var left = timer.CurrentTimeLeft;
			ui.SetPvPNextTime(left);
			if (left != timer.CurrentTimeLeft)
			{
				left = timer.CurrentTimeLeft;
				ui.SetPvPNextTime(left);
			}
		}
	}
}
