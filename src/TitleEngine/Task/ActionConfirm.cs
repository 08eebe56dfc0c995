/*
 * Shows the entered key and password for review. Closing with true sends Submit, which leads on to
 * the takeover request; closing with false ends the action.
 */
using Menu;

namespace TitleEngine.Task
{
	public class ActionConfirm : TakeoverActionTask
	{
		protected override string info
		{
			get { return "Confirm"; }
		}

		protected override void OnExecute()
		{
			UI.Confirm confirm = TitleScene.Front.Takeover.Confirm;
			confirm.SetActive(true);
			confirm.Set(UserKey, UserPass);
			confirm.onClose = OnClose;
		}

		private void OnClose(bool value)
		{
			if (value)
			{
				TitleScene.Instance.SendEvent(EventKey.Submit);
			}
			else
			{
				EndAction();
			}
		}
	}
}
