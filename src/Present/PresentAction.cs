/*
 * Scene task that opens the present screen. If the present manager does not exist yet, the task
 * shows the loading screen and additively loads the "Present" scene, stepping the load routine by
 * hand once per update. Once the load has finished and the scene has been started, each update
 * waits for the scene to report ready before switching to it.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

using Nordatro;

namespace Present
{
  public class PresentAction : SceneActionTask
  {
    private IEnumerator loadStart;

    protected override void OnExecute()
    {
      loadStart = LoadStart();
      // The routine is stepped directly instead of being started as a coroutine. When the manager
      // already exists, this single step runs it to the end.
      loadStart.MoveNext();
    }

    protected override void OnUpdate()
    {
      if (loadStart != null) {
        if (loadStart.MoveNext())
          return;
        else
          loadStart = null;
      }
      if (PresentManager.Scene.IsReady)
        SwitchScene(PresentManager.Scene);
    }

    private IEnumerator LoadStart()
    {
      // Loading is skipped when a manager instance already exists, so the scene is never loaded
      // twice.
      if (!SingletonMonoBehaviour<PresentManager>.HasInstance) {
        SceneFront.TryShowLoading(true, true);
        AsyncOperation load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Present", LoadSceneMode.Additive);
        while (!load.isDone)
          yield return null;
      }
      PresentManager.Scene.LoadStart();
    }
  }
}
