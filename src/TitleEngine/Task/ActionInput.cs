/*
 * Shows the input panel with the player name. Confirming stores the typed key and password into
 * UserKey and UserPass, which the confirm and API tasks read later, then sends Confirm. Cancelling
 * ends the action.
 */
using TitleEngine.UI;
using Menu;

namespace TitleEngine.Task
{
	public class ActionInput : TakeoverActionTask
	{
		protected override string info
		{
			get { return "Input"; }
		}

		protected override void OnExecute()
		{
			UI.UserInput input = TitleScene.Front.Takeover.Input;
			input.SetActive(true);
			input.Setup(UserManager.PlayerName);
			input.onClose = OnClose;
		}

		private void OnClose(bool value)
		{
			if (value)
			{
				UI.UserInput input = TitleScene.Front.Takeover.Input;
				UserKey = input.KeyText;
				UserPass = input.PassText;
				TitleScene.Instance.SendEvent(EventKey.Confirm);
			}
			else
			{
				EndAction();
			}
		}
	}
}
