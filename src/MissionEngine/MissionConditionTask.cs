/*
 * Base for mission condition tasks: OnInit caches the agent's MissionState component as state for
 * subclass checks.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine
{
	[Category("MissionEngine")]
	public abstract class MissionConditionTask : ConditionTask
	{
		protected MissionState state;
		
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<MissionState>();
			
			return null;
		}
	}
}
