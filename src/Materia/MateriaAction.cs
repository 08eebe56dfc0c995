/*
 * Enters the Materia scene. When no MateriaManager exists, the scene is first loaded additively
 * behind the loading display. Loading then starts, and OnUpdate polls until the scene reports
 * ready before switching to it.
 */
namespace Materia {
  using System.Collections;
  using Nordatro;
  using UnityEngine.SceneManagement;

  public class MateriaAction : SceneActionTask {
    private IEnumerator loadStart;

    protected override void OnExecute() {
      this.loadStart = this.LoadStart();
      // The first MoveNext runs immediately, so when the manager already exists LoadStart
      // completes inside OnExecute; OnUpdate then sees MoveNext return false and clears the
      // enumerator.
      this.loadStart.MoveNext();
    }

    protected override void OnUpdate() {
      if (this.loadStart != null) {
        if (this.loadStart.MoveNext()) {
          return;
        } else {
          this.loadStart = null;
        }
      }

      if (MateriaManager.Scene.IsReady) {
        this.SwitchScene(MateriaManager.Scene);
      }
    }

    private IEnumerator LoadStart() {
      // シーン設定.
      if (!SingletonMonoBehaviour<MateriaManager>.HasInstance) {
        SceneFront.TryShowLoading(true, true);
        var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Materia", LoadSceneMode.Additive);

        while (load.isDone == false) {
          yield return null;
        }
      }

      MateriaManager.Scene.LoadStart();
    }
  }
}
