/*
 * Base for mission action tasks: OnInit caches the agent's MissionState component as state for
 * subclasses.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine
{
	[Category("MissionEngine")]
	public abstract class MissionActionTask : ActionTask
	{
		protected MissionState state;
		
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<MissionState>();
			
			return null;
		}
	}
}
