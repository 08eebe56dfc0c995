/*
 * Shows the update-version prompt. It does not call EndAction here, so the action stays running.
 */
using Nordatro;

namespace TitleEngine
{
	public class ActoinUpgrade : TitleActionTask
	{
		protected override string info
		{
			get { return "Upgrade"; }
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowUpdateVersion();
		}
	}
}
