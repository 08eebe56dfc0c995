/*
 * The condition passes only when the state machine is not in Standby and the scene is neither
 * enabled nor loading.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GuildBattle.Task
{
	[Category("Maken/GuildBattle")]
	public class ConditionStandby : ConditionTask
	{
		protected override string info
		{ get { return "Active？"; } }

		protected override bool OnCheck()
		{
			if(GuildBattleManager.State.IsStandby)
				return false;

			return !(GuildBattleManager.Scene.IsEnable || GuildBattleManager.Scene.IsLoad);
		}
	}
}
