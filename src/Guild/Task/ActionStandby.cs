/*
 * Resets the guild scene to an idle state. On execute it hides the UI, the front canvas and each
 * listed panel, clears the room switch index, and clears data, assets and state. It then checks
 * each update and ends once the guild scene reports it is loaded. OnStop shows the UI and front
 * canvas again, but their child panels stay hidden until other actions open them.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	public class ActionStandby : GuildActionTask
	{
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute ()
		{
			base.OnExecute ();

			GuildManager.UI.SetActive (false);
			GuildManager.UI.Portal.SetActive (false);
			GuildManager.UI.Room.SetActive (false);
			GuildManager.UI.Room.ClearSwitchIndex ();
			GuildManager.UI.GuildSearch.SetActive (false);
			GuildManager.UI.GuildJoinList.SetActive (false);
			GuildManager.UI.GuildRequest.SetActive (false);
			GuildManager.UI.GuildCreate.SetActive (false);
			GuildManager.UI.GuildMember.SetActive (false);
			GuildManager.UI.GuildRole.SetActive (false);
			GuildManager.UI.GuildSetting.SetActive (false);
			GuildManager.UI.GuildEmblem.SetActive (false);
			GuildManager.UI.MemberRecruit.SetActive (false);
			GuildManager.UI.MemberRequest.SetActive (false);
			GuildManager.UI.CutinCharacter.SetActive (false);
			GuildManager.Front.SetActive (false);
			// The input receiver is turned off here, and OnStop does not turn it back on.
			GuildManager.Front.EnableReceiver (false);
			GuildManager.Front.Menu.SetActive (false);
			GuildManager.Front.RoomMenu.SetActive (false);
			GuildManager.Front.MemberSort.SetActive (false);
			GuildManager.Front.PlanSelect.SetActive (false);
			GuildManager.Front.EmblemEnhance.SetActive (false);
			GuildManager.Data.Clear ();
			GuildManager.Asset.Clear ();
			GuildManager.State.Clear ();
		}

		protected override void OnUpdate()
		{
			if (GuildManager.Scene.IsLoad) {
				EndAction ();
			}
		}

		protected override void OnStop ()
		{
			GuildManager.UI.SetActive (true);
			GuildManager.Front.SetActive (true);
		}
	}
}
