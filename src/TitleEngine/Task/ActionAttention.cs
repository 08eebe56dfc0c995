/*
 * Enables the front receiver and shows the attention panel with the player name. Closing it with
 * true resets the input panel and sends the Input event; closing with false ends the action.
 */
using Menu;

namespace TitleEngine.Task
{
	public class ActionAttention : TakeoverActionTask
	{
		protected override string info
		{
			get { return "Attention"; }
		}

		protected override void OnExecute()
		{
			TitleScene.Front.ActiveReceiver(true);
			UI.Attention attention = TitleScene.Front.Takeover.Attention;
			attention.SetActive(true);
			attention.Setup(UserManager.PlayerName);
			attention.onClose = OnClose;
		}

		private void OnClose(bool value)
		{
			if (value)
			{
				TitleScene.Front.Takeover.Input.Reset();
				TitleScene.Instance.SendEvent(EventKey.Input);
			}
			else
			{
				EndAction();
			}
		}
	}
}
