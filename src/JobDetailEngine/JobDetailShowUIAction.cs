/*
 * ShowUI state: shows the header and receiver, starts JobDetailMaker.ShowUI, and sends Top once
 * the centering finish sets JobDetailShowUIFlag. OnStop clears the flag for the next visit.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailShowUIAction : ActionTask
  {

    protected override void OnExecute()
    {
      JobDetailMaker.Instance.HeaderEnable(true);
      StartCoroutine(JobDetailMaker.Instance.ShowUI());

    }

    protected override void OnUpdate()
    {
      if (FlagManager.JobDetailShowUIFlag)
      {
        JobDetailSceneManager.Instance.SendEvent(JobDetailSceneManager.SceneSendKey.Top);
      }
    }

    protected override void OnStop()
    {
      FlagManager.JobDetailShowUIFlag = false;
    }
  }
}
