/*
 * Node-canvas action that passes the chosen header label to the UI manager's header button through
 * ActiveLabel, then ends in the same call.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	[Name("★ HeaderTitleSet")]
	public class HeaderTitleAction : SceneActionTask
	{
		public Global.UI.HeaderLabel label;

		protected override string info
		{
			get
			{
				return "HeaderLabel [" + label.ToString() + "]";
			}
		}

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction
			(
				(manager) =>
				{
					manager.HeaderButton.ActiveLabel
					(
						label
					)
					;
				}
			)
			;
			EndAction();
		}
	}
}
