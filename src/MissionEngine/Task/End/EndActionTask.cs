/*
 * Base for the end-of-mission tasks: on init it fetches the MissionState from the graph's agent
 * and keeps it in state for subclasses.
 */
using MissionEngine.UI;

namespace MissionEngine.Task.End
{
  [LegacyNodeCanvas.Category("MissionEngine/End")]
  public abstract class EndActionTask : LegacyNodeCanvas.ActionTask
  {
    protected MissionState state;

    protected override string OnInit()
    {
      state = ownerSystem.agent.GetComponent<MissionState>();
      return null;
    }
  }
}
