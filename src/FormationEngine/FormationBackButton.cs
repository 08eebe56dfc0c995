/*
 * Handles the formation screen's back button by stepping back one level from the state machine's
 * current status. From Top it asks the global scene manager to go Home. From JobList or Weapon it
 * stops that list's work, calls JobCameraStop and refreshes the weapons, then returns to Top. From
 * a sort view it returns to the matching list. Any other status does nothing.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
  public class FormationBackButton : MonoBehaviour
  {
    void OnClick ()
    {
			var status = SingletonMonoBehaviour<FormationSceneManager>.Instance.CurrentStatus;
			// The global scene manager comes from DoesInstanceExist and is null-checked, so Top
			// does nothing when none is found.
			Nordatro.SceneManager scene = SingletonMonoBehaviour<Nordatro.SceneManager>.DoesInstanceExist();
			switch(status)
      {
				case "Top":
					if(scene != null)
		        scene.SendEvent(Nordatro.SceneSendKey.Home);
          break;
        case "JobList":
          SingletonMonoBehaviour<JobMaker>.Instance.StopJobMake();
          SingletonMonoBehaviour<JobMaker>.Instance.JobCameraStop();
          SingletonMonoBehaviour<JobMaker>.Instance.parentList.Clear();
          SingletonMonoBehaviour<WeaponMaker>.Instance.Refresh();
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Top);
          break;
        case "JobSort":
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.JobList);
          break;
				case "Weapon":
					SingletonMonoBehaviour<WeaponMaker>.Instance.StopRootCoroutine();
					SingletonMonoBehaviour<JobMaker>.Instance.JobCameraStop();
					SingletonMonoBehaviour<WeaponMaker>.Instance.Refresh();
					SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.Top);
					break;
        case "WeaponSort":
          SingletonMonoBehaviour<FormationSceneManager>.Instance.SendEvent(FormationSceneManager.SceneSendKey.WeaponList);
          break;
      }
    }
  }
}
