/*
 * Passes only outside the Standby state, and only when the scene is neither enabled nor loading;
 * any set flag, or being in Standby, fails it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Poll.Task
{
	public class ConditionStandby : PollConditionTask
	{
		// Properties
		protected override string info { get { return "Active？"; } }


		// Check
		protected override bool OnCheck()
		{
			if (PollManager.State.IsStandby) {
				return false;
			}
			return !(PollManager.Scene.IsEnable || PollManager.Scene.IsLoad);
		}
	}
}
