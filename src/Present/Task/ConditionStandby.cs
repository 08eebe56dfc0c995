/*
 * True only when the state machine is outside Standby while the scene is neither enabled nor
 * loading, as it is after the scene has been disabled.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Present.Task
{
	public class ConditionStandby : PresentConditionTask
	{
		protected override string info { get { return "Active？"; } }

		protected override bool OnCheck()
		{
			if (PresentManager.State.IsStandby)
			{
				return false;
			}

			if (PresentManager.Scene.IsEnable) return false;
			if (PresentManager.Scene.IsLoad) return false;

			return true;
		}
	}
}
