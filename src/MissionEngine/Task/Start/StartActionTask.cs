/*
 * Base for start-sequence tasks: OnInit caches the agent's MissionState component as state for
 * subclasses.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine.Task.Start
{
	[Category("MissionEngine/Start")]
	public abstract class StartActionTask : ActionTask
	{
		protected MissionState state;
		
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<MissionState>();
			
			return null;
		}
	}
}
