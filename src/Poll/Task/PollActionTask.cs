/*
 * Base for poll action tasks. Each execution registers its OnBack as the menu's back action, so
 * the most recently executed task handles back presses.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Global.UI;
using Nordatro;

namespace Poll.Task
{
	[Category("Maken/Poll")]
	public abstract class PollActionTask : ActionTask
	{
		protected override void OnExecute()
		{
			PollManager.Front.Menu.SetBackAction(OnBack);
		}

		protected virtual void OnBack()
		{
		}

		/// <summary>
		/// These header helpers hide or restore the global header under the poll hide key.
		/// </summary>
		protected void HideHeader()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => {
				manager.SetHideGlobal(HideKey.Poll, HideType.Header);
			});
		}

		protected void ShowHeader()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction((manager) => {
				manager.ResetHideKey(HideKey.Poll);
			});
		}

		protected void ClearTicket()
		{
			PollManager.State.Ticket1 = 0;
			PollManager.State.Ticket2 = 0;
		}
	}
}
