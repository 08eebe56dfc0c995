/*
 * The Top state task does nothing itself. Leaving Top depends only on events sent from other code.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailTopAction : ActionTask
  {
    protected override void OnExecute()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnStop()
    {
    }
  }
}
