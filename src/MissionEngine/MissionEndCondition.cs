/*
 * Passes once the mission scene is neither enabled nor loading, and always fails while
 * state.IsWait is set.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine
{
	public class MissionEndCondition : MissionConditionTask
	{
		protected override string info { get { return "Active？"; } }
		
		protected override bool OnCheck ()
		{
			if (state.IsWait) { return false; }
			
			return !(SingletonMonoBehaviour<MissionScene>.Instance.IsEnable || SingletonMonoBehaviour<MissionScene>.Instance.IsLoad);
		}
	}
}
