/*
 * Formation scene root that tracks readiness. LoadStart clears IsReady and raises
 * FormationSceneManager.startFlag. LoadFinish turns loading off and sets IsReady, which
 * FormationAction polls before switching scenes.
 */
using UnityEngine;
using Nordatro;

namespace FormationEngine
{
  public class FormationScene : SingletonMonoBehaviour<FormationScene>, ISceneRootEnable
  {
    [SerializeField] bool isReady;
    public bool IsReady
    {
      get {return isReady;}
    }

    public void LoadStart()
    {
      isReady = false;
      SingletonMonoBehaviour<FormationSceneManager>.Instance.startFlag = true;
    }

    public new void LoadFinish()
    {
      SceneManager.SetLoading(false);
      isReady = true;
    }

		/// <summary>
		/// Enabling does nothing. Disabling clears startFlag, turns off both makers' cameras,
		/// slides their windows out and clears IsReady.
		/// </summary>
		public void SetEnable(bool value)
		{
			if(value)
			{
			}
			else
			{
				SingletonMonoBehaviour<FormationSceneManager>.Instance.startFlag = value;
        SingletonMonoBehaviour<WeaponMaker>.Instance.CameraActive(value);
        SingletonMonoBehaviour<WeaponMaker>.Instance.ObjectsWindowTween(value,delegate(){
        });
        SingletonMonoBehaviour<JobMaker>.Instance.CameraActive(value);
        SingletonMonoBehaviour<JobMaker>.Instance.WindowTween(value,delegate(){
        });
				isReady = value;
			}
		}
  }
}
