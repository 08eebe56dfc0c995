/*
 * Starts the hunt for state.DeckSeq and state.MissionId with loading shown and the frame rate at
 * 30, and ends once the reply's notification has been queued.
 */
using Nordatro;

namespace MissionEngine.Task.Start
{
	public class ActionApi : StartActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.Setting.SetFPS(30);
			
			SceneFront.TryShowLoading(true, true);
			
			ApiCall.StartHunt(state.DeckSeq, state.MissionId, Callback);
		}
		
		private void Callback(Model.HuntSession session)
		{
			Notification.Add(session.notification);

			EndAction();
		}
	}
}
