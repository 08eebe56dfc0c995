/*
 * The job detail scene manager, holding a debugFlag and the event names that its graph conditions
 * compare against.
 */
using Nordatro;
using Menu;

namespace JobDetailEngine
{
  public class JobDetailSceneManager : SceneManager<JobDetailSceneManager>
  {
    public bool debugFlag;

    public enum SceneSendKey
    {
      Standby,
      Top,
      Make,
      ShowUI,
      MakeSetup,
      Load,
    }
  }
}
