/*
 * Load state: starts JobDetailUI.PartsLoad as a coroutine and sends MakeSetup on an update once
 * jobLoadFinish is true. Leaving the state clears that flag, so the next load waits again.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailLoadAction : ActionTask
  {

    protected override void OnExecute()
    {
      StartCoroutine(JobDetailMaker.Instance.UI.PartsLoad());
    }
    
    protected override void OnUpdate()  
    {
      if (JobDetailMaker.Instance.UI.jobLoadFinish)
      {
        JobDetailSceneManager.Instance.SendEvent(JobDetailSceneManager.SceneSendKey.MakeSetup);
      }
    }
    
    protected override void OnStop()
    {
      JobDetailMaker.Instance.UI.jobLoadFinish = false;
    }
  }
}
