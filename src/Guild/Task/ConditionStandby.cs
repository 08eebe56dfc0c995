/*
 * Passes only when the state is not in standby and the guild scene is neither enabled nor loaded.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	public class ConditionStandby : GuildConditionTask
	{
		protected override string info
		{
			get
			{
				return "Active？";
			}
		}

		protected override bool OnCheck ()
		{
			if (GuildManager.State.IsStandby) {
				return false;
			}

			return !(GuildManager.Scene.IsEnable || GuildManager.Scene.IsLoad);
		}
	}
}
