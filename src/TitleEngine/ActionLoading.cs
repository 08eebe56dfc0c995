/*
 * Shows or hides the loading overlay as set by show and shadow, then ends at once. Its info reads
 * "Loading [S]" or "Loading [H]".
 */
using Nordatro;

namespace TitleEngine
{
	public class ActionLoading : TitleActionTask
	{
		public bool show;
		public bool shadow;

		protected override string info
		{
			get { return "Loading [" + (show ? 'S' : 'H') + "]"; }
		}

		protected override void OnExecute()
		{
			SceneFront.TryShowLoading(show, shadow);
			EndAction();
		}
	}
}
