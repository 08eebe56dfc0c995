/*
 * Sends a takeover request with UserKey and UserPass under the loading overlay, then polls each
 * update for the reply. Success sends the Success event. Failure shows a message that the ID or
 * password is wrong, and the Error event is sent once that message is closed.
 */
using Nordatro;
using Model;

namespace TitleEngine.Task
{
	public class ActionApi : TakeoverActionTask
	{
		private TakeoverResult takeover;

		protected override string info
		{
			get { return "API"; }
		}

		protected override void OnExecute()
		{
			takeover = null;
			SceneFront.TryShowLoading(true, true);
			ApiCall.Takeover(UserKey, UserPass, delegate (TakeoverResult res) { takeover = res; });

		}

		protected override void OnUpdate()
		{
			if (takeover != null)
			{
				SceneFront.TryShowLoading(false, true);
				if (takeover.result == true)
				{
					TitleScene.Instance.SendEvent(EventKey.Success);
				}
				else
				{
					SceneFront.TryShowConfirm("IDまたはパスワードが間違ってます", () =>
					{
						TitleScene.Instance.SendEvent(EventKey.Error);
					});
				}
				// Cleared so each reply is handled only once.
				takeover = null;
			}
		}
	}
}
