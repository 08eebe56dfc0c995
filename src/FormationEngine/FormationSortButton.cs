/*
 * On click, reads the scene state machine's current state name and sends the matching sort event;
 * any state other than Weapon, Supporter or JobList sends nothing.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
  public class FormationSortButton : MonoBehaviour {
    void OnClick() {
      // Matching is on exact state name strings, so a renamed state falls through silently.
      switch (SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus) {
        case "Weapon":
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.WeaponSort);
        break;
        case "Supporter":
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.SupporterSort);
          break;
        case "JobList":
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.JobSort);
          break;
      }
    }
  }
}
