/*
 * Starts the game from the title scene and does not call EndAction itself.
 */
using Nordatro;

namespace TitleEngine.Task
{
	public class ActionFinish : TitleActionTask
	{
		protected override string info 
		{
		    get { return "Finish"; }
		}

		protected override void OnExecute()
		{
			TitleScene.GameStart();
		}
	}
}
