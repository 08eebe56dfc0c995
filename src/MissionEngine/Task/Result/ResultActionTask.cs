/*
 * Base for result-screen tasks: OnInit caches the agent's MissionState component as state for
 * subclasses.
 */
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine.Task.Result
{
	[Category("MissionEngine/Result")]
	public abstract class ResultActionTask : ActionTask
	{
		protected MissionState state;
		
		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<MissionState>();
			
			return null;
		}
	}
}
