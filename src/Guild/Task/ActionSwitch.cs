/*
 * Hides the portal, room, settings and join-list panels, clears the menu path name, resets guild
 * data, state and assets, and then ends at once inside OnExecute.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	public class ActionSwitch : GuildActionTask
	{
		protected override string info { get { return "Switch"; } }

		protected override void OnExecute ()
		{
			base.OnExecute ();
			GuildManager.UI.Portal.SetActive (false);
			GuildManager.UI.Room.SetActive (false);
			GuildManager.UI.GuildSetting.SetActive (false);
			GuildManager.UI.GuildJoinList.SetActive (false);
			GuildManager.Front.Menu.SetPathName (null);
			GuildManager.Data.Clear ();
			GuildManager.State.Clear ();
			GuildManager.Asset.Clear ();

			EndAction ();
		}
	}
}
